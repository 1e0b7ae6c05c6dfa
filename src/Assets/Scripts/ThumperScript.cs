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
		// Every thumper's Start resets the shared flags and adds itself to the total.
		// GameScript.Awake runs before these and zeroes gThumperTots, so the total is rebuilt per
		// scene.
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
		if (goodyScript.gGoodObj != null) {
			Vector3 toShip = goodyScript.gGoodObj.transform.position - transform.position;
			toShip.y = 0;
			if (toShip.magnitude < gAlertValue && !gActivated) {
				gThumperOns++;
				gActivated = true;
				string message =  "Thumper activated. "; 
				// Only the activation that completes the set gives the 200 bonus and sets gAllOn.
				if (gThumperOns == gThumperTots) {
					message += "All thumpers operating, mining system online!\n Now let's get out of here.";
					gAllOn = true;
					goodyScript.gGoody.AddScore(200);
				} else {
					message += (gThumperTots - gThumperOns) + " more to go.";  // a global count comparison to get the job done.
				}
				goodyScript.Feedback(message);
			}
		}
	}
	
	void Thump(float nFrame) {
		Vector3 topPos = gTop.localPosition;
		// Each landing at local y 0 plays the sound and relaunches the top at 0.5. Speed then
		// drops by the frame time each frame.
		if (topPos.y <= 0) {
			gSound.Play();
			topPos.y = 0;
			pVertSpeed = 0.5f;
		}
		pVertSpeed -= nFrame;
		topPos.y += (pVertSpeed + nFrame);
		gTop.localPosition = topPos;
	}
}
