/*
 * Each frame measures the player's horizontal distance. In range, it turns the light and sound on,
 * shows the intro messages once, and trades one salvage for one life whenever RecycleSalvage
 * succeeds. Leaving range switches the light and sound off.
 */
using UnityEngine;

public class RepairShopScript : MonoBehaviour {
	bool pVirgin;
	public Light gLight;
	public AudioSource gAudio;
	public float gCloseEnough;
	
	// Use this for initialization
	void Awake() {
		pVirgin = true;
		gLight.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 t = goodyScript.gGoodObj.transform.position - transform.position;
		t.y = 0;
		if (t.magnitude < gCloseEnough) {
			if (!gLight.enabled) {
				gAudio.Play();
				gLight.enabled = true;
			}
			if (pVirgin) {
				pVirgin = false;
				goodyScript.Feedback("This is the Repair Centre");
				goodyScript.Feedback("Get Sheild Energy for salvage here");
			}
			if (goodyScript.gGoody.RecycleSalvage(1)) {
				// If AddLives refuses the life, the salvage taken by RecycleSalvage is added back,
				// so none is lost.
				if(!goodyScript.gGoody.AddLives(1)) {
					goodyScript.gGoody.AddSalvage(1);	// give it back :)
				} else {
					goodyScript.gGoody.CalmDown();
				}
			}
		} else {
			if (gLight.enabled) {
				gAudio.Stop();
				gLight.enabled = false;
			}
		}
	}
}
