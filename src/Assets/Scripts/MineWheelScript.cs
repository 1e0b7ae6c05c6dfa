using UnityEngine;

public class MineWheelScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (ThumperScript.gAllOn) {
			transform.Rotate(new Vector3(0, 0, Time.deltaTime * 90), Space.Self);
		}
	}
}
