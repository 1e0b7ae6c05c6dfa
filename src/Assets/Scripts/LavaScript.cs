using UnityEngine;

public class LavaScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		float dt = Time.deltaTime;
		Vector3 shipPos = goodyScript.gGoodObj.transform.position;
		// The ship takes 10 per second while lower than 2 above the lava origin.
		if (shipPos.y < transform.position.y + 2 ) {
			goodyScript.gGoody.Hurt(dt * 10);
		}
	}
}
