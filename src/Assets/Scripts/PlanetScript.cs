using UnityEngine;

public class PlanetScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(new Vector3(0, Time.deltaTime * 5, 0), Space.Self);
	}
}
