/*
 * Destroys this object once gLifetime seconds of frame time have elapsed.
 */
using UnityEngine;

public class TimedDestroyScript : MonoBehaviour {

	public float gLifetime;
	
	void Update ()
	{
		float time = Time.deltaTime;
	
		gLifetime -= time;
	
		if (gLifetime<=0)
			Destroy(this.gameObject);
	}
	
}
