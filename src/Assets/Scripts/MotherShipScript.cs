/*
 * Each frame measures the player's distance from this ship, ignoring height. Inside gCloseEnough
 * it turns the light and sound on once, then calls CalmDownLess, or BeamUp when
 * ThumperScript.gAllOn is set. Leaving range switches both off.
 */
using UnityEngine;

public class MotherShipScript : MonoBehaviour {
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
	void Update() {
		Vector3 t = goodyScript.gGoodObj.transform.position - transform.position;
		// Zeroing y makes the range check horizontal only.
		t.y = 0;
		if (t.magnitude < gCloseEnough) {
			if (!gLight.enabled) {
				gAudio.Play();
				gLight.enabled = true;
			}
			if (pVirgin) {
				pVirgin = false;
			}
			if (!ThumperScript.gAllOn) {
				goodyScript.gGoody.CalmDownLess();
			} else {
				goodyScript.gGoody.BeamUp();
			}
		} else {
			if (gLight.enabled) {
				gAudio.Stop();
				gLight.enabled = false;
			}
		}
	}
}
