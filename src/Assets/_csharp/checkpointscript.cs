/*
 * Spins the object 5 degrees per frame about its local X axis, and when goody enters the trigger
 * it stops the particle emission and turns off the light.
 */
using UnityEngine;

public class checkpointscript : MonoBehaviour {

	public GameObject			goody;
	
	public ParticleEmitter 		particle;
	public Light 				plight;
	
	void Start () {
	}
	
	void Update () {
		transform.Rotate(new Vector3(5f,0f,0f),Space.Self);
	
	}
	
	
	void OnTriggerEnter (Collider nOther)
	{
		if (nOther.transform == goody.transform)
		{
			particle.emit = false;
			plight.enabled = false;
		}
	}
}
