using UnityEngine;

//-- JellyBird script code --//

public partial class BadJellyScript : MonoBehaviour {
	private Vector3 pMom;
	private Vector3 pDir;
	private Vector3 pOldPos;
	//these public properties are assigned in the Object properties panel:
	public GameObject bulletPrefab;
	public Transform gMyModel;
	public CharacterController gMyController;
	public float gThrustValue;
	public float gAlertValue;
	
	private float pHowLong;
	private float pNextMove;
	private float pUndulate;

	void Start() {
		gVirgin = true;
	}
	
	public static bool gVirgin;

	void FixedUpdate() {
		//remember the time taken since the last frame has passed.
		float dt = Time.deltaTime;
		pHowLong = pHowLong + dt;
		pUndulate = pUndulate + dt * 8;
		//move controller at a directly proportional to how long its been since last called,
		//                  (which is what deltaTime does)
		gMyController.Move( pMom * dt );
		//apply gravity, air friction and decide steering direction
		fly(dt);
		//rock back and forth a bit whilst falling:
		gMyModel.Rotate(new Vector3(0, 90 * dt, 0), Space.Self);
		// Width swings between 4 and 8 around the fixed height of 8. pUndulate gains 8 rad per
		// second, so one swell takes about 0.79 s.
		float width = 6 + Mathf.Sin(pUndulate) * 2;
		gMyModel.localScale = new Vector3(width, 8, width);
	}
	
	/// <summary>
	/// Every 0 to 1 s this picks a new heading. Between picks, the momentum eases toward pDir.
	/// </summary>
	void fly(float nFrame) {
						//fly randomly around the level:  

		if (pHowLong > pNextMove) {
			pHowLong = 0;
			pNextMove = Random.Range(0f,1f);
			Vector3 toShip = goodyScript.gGoodObj.transform.position - transform.position;
			// Only horizontal distance counts, so a jelly high above or below the ship still
			// notices it.
			if (new Vector3(toShip.x, 0, toShip.z).magnitude < gAlertValue) {
				// gVirgin is static and shared by every jelly, and each jelly's Start sets it true
				// again. The warning shows once until another jelly starts.
				if(gVirgin) {
					gVirgin = false;
					goodyScript.Feedback("Hostile life forms detected.");
				}
				toShip.Normalize();
				toShip *= gThrustValue;
				pDir = toShip;
				// It heads at the ship and dives at the same speed.
				pDir.y = - gThrustValue;
			} else {
				
				changedir();
			}
		}

		// Each step moves pMom nFrame/2 of the way to pDir. At a 0.02 s step that is 1%. A frame
		// time of 2 s or more would make keep zero or negative.
		float steer = nFrame/2;
		float keep = 1 - steer;
		pMom = pMom * keep + pDir * steer;
	}
}



//-- RamShip script code --//

public partial class BadRamshipScript : MonoBehaviour {
	private Vector3 pMom;
	private Vector3 pDir;
	private Vector3 pOldPos;
	//these public properties are assigned in the Object properties panel:
	public GameObject bulletPrefab;
	public CharacterController gMyController;
	public float gThrustValue;
	public float gAlertValue;
	
	private float pHowLong;
	private float pNextMove;
	
	void Awake() {

	}
	
	void FixedUpdate () {
		//remember the time taken since the last frame has passed.
		float dt = Time.deltaTime;
		pHowLong = pHowLong + dt;

						//look ahead

		transform.LookAt(transform.position + new Vector3(pMom.x, 0, pMom.z), Vector3.up);
		
						//move controller at a directly proportional to how long its been since last called,
						//                  (which is what deltaTime does)

		gMyController.Move( pMom * dt );
		
						//apply gravity, air friction and decide steering direction

		walk(dt);
	}
	
	void walk(float nFrame) {
						//fly randomly around the level:  

		Vector3 toShip = goodyScript.gGoodObj.transform.position - transform.position;
		// The alert is worked out every step, not only on re-decide frames, because gravity below
		// depends on it too.
		bool alert = new Vector3(toShip.x, 0, toShip.z).magnitude < gAlertValue;
		if (pHowLong > pNextMove) {
			pHowLong = 0;
			// The integer overload excludes the upper bound, so the wait is a whole 0 to 4 s.
			pNextMove = Random.Range(0,5);
			
			if (alert) {
				toShip.Normalize();
				toShip *= gThrustValue;
				pDir = toShip;
			} else {
				
				changedir();
			}
		}

		float steer = nFrame/2;
		float keep = 1 - steer;
		pMom = pMom * keep + pDir * steer;
		
						// gravity (but slower)

		if(alert) {
			pMom.y -= nFrame ;
		}
	}
}




//-- Slomper script code --//

public partial class BadSlomperScript : MonoBehaviour {
	private Vector3 pMom;
	private Vector3 pFadeMom;
	private Vector3 pScale;
	//these public properties are assigned in the Object properties panel:
	public Transform gMyModel;
	public AudioSource gMyAudio;
	public CharacterController gMyController;
	public float gThrustValue;
	public float gAlertValue;

	void Awake() {
		pScale = gMyModel.localScale;
	}
	
	void Update () {
		//remember the time taken since the last frame has passed.
		float dt = Time.deltaTime;
		//move controller at a directly proportional to how long its been since last called,
		//                  (which is what deltaTime does)
		CollisionFlags flags = gMyController.Move( pMom * dt );
		
						//apply gravity, air friction and decide steering direction
		
		if ( (flags & CollisionFlags.Below) != 0 ) {
			bounce(dt);
		} else {
			fall(dt);
		}
	}
	
	void fall(float nFrame) {
		// Gravity is 40 units per second squared while off the ground.
		pMom -= new Vector3(0, nFrame * 40, 0);
		Vector3 scale = gMyModel.localScale;
		// The two eases restore the model toward its rest scale from Awake. Combined they cover
		// 1-(1-n)(1-n/2) per frame, about 2.99% at n = 0.02.
		scale += (pScale - scale) * nFrame;
		scale += (pScale - scale) * (nFrame / 2);
		gMyModel.localScale = scale;
		// Two eases toward pMom give 1-(1-n)^2, about 3.96% at n = 0.02. Facing follows this
		// smoothed momentum so the heading doesn't snap on each bounce.
		pFadeMom += (pMom - pFadeMom) * nFrame;
		pFadeMom += (pMom - pFadeMom) * nFrame;
		transform.LookAt(transform.position + new Vector3(pFadeMom.x, 0, pFadeMom.z), transform.up);
	}
}



//-- Spinner script code --//

public class BadSpinnerScript : MonoBehaviour {
	private Vector3 pmom;
	public float gThrustValue;
	public float gAlertValue;
	
	private float pbulletwait;
	private float pressed;

	void Awake() {
		// The centre of mass sits 2 units below the pivot so the spinner resists tipping over.
		rigidbody.centerOfMass = new Vector3(0, -2f, 0);
	}

	void FixedUpdate () {
		pmom = rigidbody.velocity;
		float dt = Time.deltaTime;
		// Velocity loses dt/2 of itself each physics step as drag.
		pmom *= (1 - dt / 2);
		Vector3 toShip = goodyScript.gGoodObj.transform.position - transform.position;
		if (toShip.magnitude < gAlertValue) {
			toShip.y = 0;
			toShip.Normalize();
			// Both vectors are unit length, so below 0.3 means facing nearly straight at the ship.
			float aimError = (toShip - transform.forward).magnitude; 
			if (aimError < 0.3f) {
				// 55 and 45 sit either side of the 50 threshold. When near the ship, it thrusts
				// only while aimed and spins to re-aim otherwise.
				pressed = 55;
			} else { 
				pressed = 45;
			}
		} else {
			// Out of range, pressed is a running average of random 0 to 99. It hovers near 49.5
			// and drifts across 50, giving random bursts of thrust.
			pressed = (pressed * 0.9f) + Random.Range(0,100) * 0.1f;
		}
		if (pressed > 50) {
			pbulletwait = pbulletwait + dt;
			pmom += transform.forward * dt * gThrustValue;
			// The lift is added per physics step and is not scaled by dt.
			pmom.y += 2;
			rigidbody.angularVelocity *= 0.9f;
		} else {
			pbulletwait = 0f;
			rigidbody.angularVelocity += transform.up * dt * 90;
		}
		rigidbody.velocity = pmom;
	}
}



//-- Spinners front tyne gets kid script code --//

public class BadToTouchScript : MonoBehaviour {
	public int gTouchDist ;
	
	void Update () {
		float dt = Time.deltaTime;
		if ( (goodyScript.gGoodObj.transform.position - transform.position).magnitude < gTouchDist ) {
			// The ship loses 10 per second while within gTouchDist, measured in 3D.
			goodyScript.gGoody.Hurt(dt * 10);
		}
	}
}



//-- Badguys main script code --//

public class BaddyScript : MonoBehaviour {
	private Vector3 pmom;
	public GameObject deathPrefab;
	public float gArmour;
	public int gScoreUp;
	
	void Start () {

	}
	
	void FixedUpdate () {
	}
	
	public void hurt(float nHurt) {
		gArmour -= nHurt;
		if (gArmour <= 0) {
			die();
		}
	}
	
	void die() {
		Instantiate(deathPrefab, transform.position, transform.rotation);
		goodyScript.gGoody.AddScore(gScoreUp);
		Destroy(gameObject);
		// Dropping the count lets GameScript spawn a replacement.
		GameScript.gBadCount--;
	}
	
}




//-- Gamescript code --//

public class GameScript : MonoBehaviour {
	//these public properties are assigned in the Object properties panel:
	public Skybox gSkyBox;
	public Light gSun;
	public GameObject gGoody;
	public GameObject gJellyBirds;
	public GameObject gSlompers;
	public GameObject gRamShips;
	public GameObject gMines;
	public Transform[] gSpawnPoints;
	public Color gDayColor;
	public Color gNightColor;
	public Color gDayFog;
	public Color gNightFog;
	public Color gDaySun;
	public Color gNightSun;
	public int gMaxBaddies;
	
	private float pColorChange;
	private GameObject[] gBadTypes;

	public static GameScript gThis;
	public static string gLevel;
	public static int gBadCount;
	public static int gRescued;
	public static int gStranded;
	public static int gDead;
	public static int gDay;
	public static int gState;
	
	public static string[] pMessages;

	void Awake() {
			// In A1, pColorChange starts at 360, so the first DayAndNight call wraps it and enters
			// day 1 at once.
			if(gLevel == "A1")  {
				//special case, peacful A1.
				gBadTypes = new GameObject[]{};
				pColorChange = 360;
				gBadCount = 0;
				gDay = 0;
				gMaxBaddies = 20;
			} else {
				gBadTypes = new GameObject[]{gJellyBirds, gSlompers, gRamShips, gMines};
				gMaxBaddies = 30;
			}
			ThumperScript.gThumperTots = 0;
			gState=0;		
	}

	void Update() {
		float dt = Time.deltaTime;
		// This must run before spawning. In A1 the type list starts empty, and the first call adds
		// jelly birds before any index into it.
		DayAndNight(dt);
		// At most one spawn per frame. The count can reach gMaxBaddies+1, and lowering the cap
		// removes nobody.
		if(gBadCount <=  gMaxBaddies) {
			gBadCount++;
			GameObject badType = gBadTypes[Random.Range(0, gBadTypes.Length)];
			Transform spawnPoint = gSpawnPoints[Random.Range(0, gSpawnPoints.Length-1)];
			Instantiate(badType, spawnPoint.position, Quaternion.identity);
		}
	}
	
	public void AddBaddyType(GameObject nBadType) {
		// Duplicates are allowed. Adding a type again raises its share of spawns.
		GameObject[] badTypes = new GameObject[gBadTypes.Length + 1];
		gBadTypes.CopyTo(badTypes, 0);
		badTypes[gBadTypes.Length] = nBadType;
		gBadTypes = badTypes;
	}

	void DayAndNight(float nFrame) {
		// The phase advances in degrees at 2 per second. A full day-night cycle of 360 takes 180
		// s.
		pColorChange += nFrame * 2;
		// night is 0 to 1. It is 0.5 at phase 0 and 1 at phase 90.
		float night = (Mathf.Sin(pColorChange * Mathf.Deg2Rad) + 1) / 2;
		Color skyColor = Color.Lerp(gDayColor, gNightColor, night);
		Color fogColor = Color.Lerp(gDayFog, gNightFog, night);
		Color sunColor = Color.Lerp(gDaySun, gNightSun, night);
		gSkyBox.material.SetColor("_Tint",  skyColor);
		RenderSettings.fogColor = fogColor;
		RenderSettings.ambientLight = fogColor;
		gSun.color = sunColor;
		// Wrapping from past 180 to near -180 marks a new day.
		if (pColorChange > 180) {
			pColorChange -= 360;
			gDay ++;
			goodyScript.Feedback("Day: " + gDay);
			if (gDay == 1) {
				gMaxBaddies = 15;
				AddBaddyType(gJellyBirds);
				goodyScript.Feedback("All communications lost.");
				goodyScript.Feedback("Where are the rest of the crew?");
			} else if(gDay == 2) {
				goodyScript.Feedback("Be careful, we detect something mechanical nearby.");
				gMaxBaddies = 20;
				AddBaddyType(gMines);
			} else if(gDay == 3) {
				AddBaddyType(gSlompers);
			} else if(gDay == 4) {
				goodyScript.Feedback("We're Under Attack!");
				gMaxBaddies = 30;
				AddBaddyType(gRamShips);
			}
		}
	}
}




//-- MakeSurvivorScript code --//

public class MakeSurvivorScript : MonoBehaviour {
	//these 4 public properties are assigned in the Object properties panel, eg:
	public GameObject gSurvivors;
	public int gSpread;
	public int gMin;
	public int gMax;
	
	void Start () {
		// The integer Range excludes its max, so count is gMin to gMax-1. It is exactly gMin when
		// they are equal.
		int count = gMin + Random.Range(0, gMax - gMin);
		// One offset is picked for the whole group, so all survivors appear at the same spot, 3
		// above the spawner.
		Vector3 offset = new Vector3(Random.Range(0, gSpread),3,Random.Range(0, gSpread));
		
		for (int i=0;i<count;i++) {
			Instantiate(gSurvivors, transform.position + offset, Quaternion.identity);
		}
	}
}




//-- Survivor main code script --//

public partial class SurvivorScript : MonoBehaviour {
	//these public properties are assigned in the Object properties panel:
	public Animation gAnim;
	public AnimationClip gRunning;
	public AnimationClip gWaving;
	public CharacterController gMyController;
	public float gThrustValue;
	public float gAlertValue;
	public float gWaitValue;
	public float gCloseEnough;
	
	private Vector3 pMom;
	private Vector3 pTarMom;
	private BaddyScript pMyScript;
	private float pTimer;

	void Update () {
		//remember the time taken since the last frame has passed.
		float dt = Time.deltaTime;
		//move controller at a directly proportional to how long its been since last called,
		//                  (which is what deltaTime does)
		CollisionFlags flags = gMyController.Move( pMom * dt );
		
						//apply gravity, air friction and decide steering direction
		
		if ( (flags & CollisionFlags.Below) != 0 ) {
			Walk(dt);
		} else {
			Fall(dt);
		}
		// The timer runs whether or not the survivor is grounded, so headings change every 1 to 3
		// s.
		pTimer -= dt;
		if (pTimer <= 0) {
			ChangeDir();
		}
	}
	
	void Fall(float nFrame) {
		pMom.y -= nFrame * 40;  //gravity
	}
	
	void Walk(float nFrame) {
		Vector3 toShip = goodyScript.gGoodObj.transform.position - transform.position;
		
		if (toShip.magnitude < gCloseEnough) {
			RescueSurvivor();
		} else {
			if (toShip.magnitude < gWaitValue) {
				//wait and watch for the ship to land... but if it does not:
				gAnim.CrossFade(gWaving.name);
				pMom.x = 0; pMom.y = 0;  // stop and...
				NewTarMom(toShip);
				transform.LookAt(transform.position + new Vector3(pTarMom.x, 0, pTarMom.z), transform.up);
			} else {
				gAnim.CrossFade(gRunning.name);
						//accelerate & slow accordingly
				pMom.x += (pTarMom.x - pMom.x) * nFrame;					
				pMom.z += (pTarMom.z - pMom.z) * nFrame;
				pMom.y *= (1 - nFrame);
				transform.LookAt(transform.position + new Vector3(pMom.x, 0, pMom.z), transform.up);
			}
		}
	}
	
	void ChangeDir() {
		pTimer = Random.Range(100f, 300f) / 100f ;
		Vector3 toShip = goodyScript.gGoodObj.transform.position - transform.position;
		if (toShip.magnitude < gAlertValue) {
			// A small downward speed keeps Move touching the ground, so Below stays set next
			// frame.
			pMom.y = -1;
			NewTarMom(toShip);
		} else {
			float x = Random.Range(-100f, 100f) / 100f ;
			float z = Random.Range(-100f, 100f) / 100f ;
			NewTarMom(new Vector3(x, 0, z));
		}
	}
	
	void RemoveSurvivor() {
		Destroy(gameObject);		
	}

	void RescueSurvivor() {
		
		goodyScript.gGoody.AddScore(20);
		goodyScript.Feedback("We found a survivor.");
		RemoveSurvivor();
	}
}
