/*
 * When the scene starts, spawns gHowMany copies of gWhatBit at this object's position and
 * rotation, and sends each off in a random direction at speed gHowHard.
 */
using UnityEngine;

public class splatscript : MonoBehaviour
{
	public int gHowMany;
	public GameObject gWhatBit;
	public float gHowHard;
	
	void Start ()
	{
		for (int i = 0; i < gHowMany; i++)
		{
			GameObject nBit = Instantiate(gWhatBit, transform.position, transform.rotation) as GameObject;
			Rigidbody nRB = nBit.GetComponent("Rigidbody") as Rigidbody;
			float nX = Random.Range(-100f, 100f) /100.0f;
			float nY = Random.Range(-100f, 100f) /100.0f;
			float nZ = Random.Range(-100f, 100f) /100.0f;

			Vector3 nVec = new Vector3(nX, nY, nZ);
			// Each axis is random in [-1, 1], so normalizing makes every bit's speed exactly
			// gHowHard.
			nVec.Normalize();
			nVec*= gHowHard;
			nRB.velocity = nVec;
		}
	}
}
