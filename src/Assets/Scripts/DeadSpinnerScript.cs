using UnityEngine;

public class DeadSpinnerScript : MonoBehaviour {
	public static bool gDoesHeKnow;
	private GameObject gSurvivors;
	
	// Use this for initialization
	void Awake() {
		gDoesHeKnow = false;
	}
	
	// Update is called once per frame
	void Update () {
		float dt = Time.deltaTime;
		rigidbody.velocity = rigidbody.velocity * (1 - dt);
		rigidbody.angularVelocity = rigidbody.angularVelocity * (1 - dt);
		//if close to spinner, say something;
		if ((goodyScript.gGoodObj.transform.position - transform.position).magnitude < 30 && !gDoesHeKnow) {
			gDoesHeKnow = true;
			goodyScript.gGoody.AddScore(100);
			goodyScript.Feedback("There is a destroyed spinner here.");
			goodyScript.Feedback("Is anybody trapped inside?");
		}
	}
}
