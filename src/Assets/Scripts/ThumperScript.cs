using UnityEngine;

public class ThumperScript : MonoBehaviour {
	public static int gThumperOns;
	public static int gThumperTots;
	public static bool gAllOn;

	public Transform gBase;
	public Transform gTop;
	public bool gActivated;
	public AudioSource gSound;
	public int gAlertValue ;
	private float pThumpTime;
	private float pVertSpeed;

	// Use this for initialization
	void Start() {
		gThumperOns = 0;
		gThumperTots ++; // global count of how many we have to find to get the job done.
		gActivated = false;
		gAllOn = false;
	}
	
	// Update is called once per frame
	void Update () {
		float dt = Time.deltaTime;
		if (gActivated) {
			Thump(dt);
		} else {
			WaitForTrigger(dt);
		}
	}
	
	void WaitForTrigger(float nFrame) {
		if ((goodyScript.gGoodObj != null)) {
			Vector3 t = goodyScript.gGoodObj.transform.position - transform.position;
			t.y = 0;
			if (t.magnitude < gAlertValue && !gActivated) {
				gThumperOns++;
				gActivated = true;
				string s =  "Thumper activated. "; 
				if (gThumperOns == gThumperTots) {
					s += "All thumpers operating, mining system online!\n Now let's get out of here.";
					gAllOn = true;
					goodyScript.gGoody.AddScore(200);
				} else {
					s += (gThumperTots - gThumperOns) + " more to go.";  // a global count comparison to get the job done.
				}
				goodyScript.Feedback(s);
			}
		}
	}
	
	void Thump(float nFrame) {
		Vector3 t = gTop.localPosition;
		if (t.y <= 0) {
			gSound.Play();
			t.y = 0;
			pVertSpeed = 0.5f;
		}
		pVertSpeed -= nFrame;
		t.y += (pVertSpeed + nFrame);
		gTop.localPosition = t;
	}
}
