/*
 * Slows this object's rigidbody each frame, and once the goody object is within gCloseEnough, adds
 * 5 salvage and destroys this object.
 */
using UnityEngine;

public class SalvageScript : MonoBehaviour {
	
	public float 			gCloseEnough;
	public Rigidbody 		gMyRigidbody;
	public static bool		gVirgin;
	
	void Start (){
		gVirgin = true;	
	}
	
	void Update () {
		
		float time = Time.deltaTime;

		Vector3 vel = gMyRigidbody.velocity;
		
		// Scales the velocity by one minus the frame time; for example, a 0.02 second frame keeps
		// 98% of the speed.
		vel*=  1.0f - time;
		
		gMyRigidbody.velocity = vel;	
		
		
		if ((goodyScript.gGoodObj.transform.position-transform.position).magnitude <gCloseEnough)
		{
			if (gVirgin)
			{
				gVirgin = false;	
				goodyScript.Feedback("Salvage added, Use this to replenish shields and ammo.");
			}
			goodyScript.gGoody.AddSalvage(5);
			die();	
		}
	}
		
	
	void die()
	{
		Destroy(this.gameObject);
	}
}
