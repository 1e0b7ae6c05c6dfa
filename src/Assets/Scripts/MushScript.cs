using UnityEngine;

public class MushScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
		float x = Random.Range(1, 10);
		float y = Random.Range(1, 10);
		float z = Random.Range(1, 10);

		transform.localScale = new Vector3(x, y, z);	
	}
	
	// Update is called once per frame
	void Update () {
		float dt = Time.deltaTime;
		Vector3 t = rigidbody.velocity;
		t *= (1 - dt);
		rigidbody.velocity = t;
	}
}
