using UnityEngine;

public class LavaScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		float t = Time.deltaTime;
		Vector3 u = goodyScript.gGoodObj.transform.position;
		if (u.y < transform.position.y + 2 ) {
			goodyScript.gGoody.Hurt(t * 10);
		}
	}
}
