/*
 * Keeps this object at gMeAndMyShadow's position plus gUpwards, updated every frame.
 */
using UnityEngine;

public class ShadowScript : MonoBehaviour {
	
	public GameObject gMeAndMyShadow;
	public Vector3 gUpwards;
	
	void Start (){}
	
	void Update () {
		transform.position = gMeAndMyShadow.transform.position+ gUpwards;
	}
}
