using UnityEngine;

public class bulletScript : MonoBehaviour {

	public Vector3 pForward;
	public Transform pMummy;
	public GameObject pCam;
	
	// Update is called once per frame
	void Update () {
		
		float time = Time.deltaTime;
		
		transform.position+=pForward*time*60;
		
		transform.LookAt(pCam.transform.position,transform.up);
		transform.Rotate(new Vector3(90f,0f,0f),Space.Self);
	
	}
	
	// When the bullet hits an enemy or a wall, the bullet blows apart.
	void OnTriggerEnter (Collider nOther)
	{
		if (pMummy != nOther.transform)
		{
			if (nOther.GetComponent("BaddyScript") )
			{
				BaddyScript baddy = nOther.GetComponent("BaddyScript") as BaddyScript;
				baddy.hurt(1.0f);
			}
			
			die();
		}
	}
		
	
	
	
	void die()
	{
		Destroy(this.gameObject);
	}
}
