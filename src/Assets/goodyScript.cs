/*
 * Drives the player's ship in each physics step: input thrusts, spins or fires it, a chase camera
 * follows it, and it tracks health, salvage and ammo and draws the HUD. FixedUpdate copies the
 * velocity into pMom, ControlShip and damping change it, and it is written back at the end of the
 * step. Static fields expose the single instance and a message queue: Feedback appends to it and
 * FixedUpdate drops the oldest entry every six seconds. pLives starts at zero, so control and the
 * HUD stay off until AddLives raises it.
 */
using UnityEngine;

public class goodyScript : MonoBehaviour
{
	public GUISkin gGuiSkin;
	public MeshRenderer gMesh;
	public Material gDeadMat;
	public GameObject pCam;
	public GameObject gGameOver;
	public Camera gInsideCam;
	public ParticleEmitter gBackThruster;
	public ParticleEmitter gLeftThruster;
	public GameObject bulletPrefab;
	public GameObject gHurtPrefab;
	public AudioSource gThrustSound;
	public AudioSource gCamAlertSound;
	public Texture gHealthBarTex;
	public Texture gSalvageBarTex;
	public Texture gBulletBarTex;
	public Texture gHealthSurroundTex;
	public Texture gFeedbackTex;
	public Texture gFrameTex;
	public NoiseEffect gColEffect;
	public float pbulletwait;
	Vector3 pMom;
	float pspinwait;
	float pHurtWait = 0;
	float pLives = 0;
	float pBullets = 0;
	float pSalvage = 50;
	Vector3 pBulletLook;
	public static string gFeedText = "";
	public static int gScore = 0;
	public static float gOldScore = 0;
	public static bool gFeedBool = false;
	public static float gFeedTime;
	public static float gSpinSetting = 1;
	public static GameObject gGoodObj;
	public static goodyScript gGoody;
	public static string[] gFeedback;

	void Start()
	{
		gGoody = this;
		gGoodObj = gameObject;
		rigidbody.centerOfMass = new Vector3(0, -2, 0);

		// The queue is reset only on the first level. Messages queued by BeamUp while loading
		// Site2 therefore survive the level change.
		if (GameScript.gLevel == "A1" || GameScript.gLevel == null)
		{
			gFeedback = new string[0];
			gFeedText = "";
			gFeedBool = false;
		}
	}

	void FixedUpdate()
	{
		pMom = rigidbody.velocity;
		float nFrame = Time.deltaTime;

		if (pLives <= 0)
		{
			// A dead ship gets no control and coasts, losing 10% of its speed each step.
			pMom *= 0.9f;
			pLives = 0;
			gInsideCam.enabled = false;
		}
		else
		{
			gColEffect.enabled = false;
			ControlShip(nFrame);
			if (rigidbody.angularVelocity.magnitude < 4)
			{
				gInsideCam.enabled = true;
			}
			else
			{
				gInsideCam.enabled = false;
			}
		}
		DoCam(nFrame);
		rigidbody.velocity = pMom;

		// When a message is added the timer is set to 6. After 2 s it drops below 4 and the HUD
		// frame switches back. At 0 the oldest line is removed and the timer restarts at 6.
		gFeedTime -= nFrame;
		if (gFeedTime <= 0)
		{
			if (gFeedback.Length > 1)
			{
				string[] nString = new string[gFeedback.Length-1];
				for (int i = 0; i < nString.Length; i++)
				{
					nString[i] = gFeedback[i + 1];
				}
				gFeedback = nString;
			}
			else
			{
				gFeedback = new string[0];
			}
			gFeedText = "";
			gFeedTime = 6;
		}
		else if (gFeedTime < 4)
		{
			gFeedBool = false;
		}
	}
	
	/// <summary>
	/// Holding fire charges pbulletwait, and after 0.2 s the hold becomes thrust. On release, a
	/// press shorter than 0.4 s also fires. A press of 0.3 s both thrusts and shoots.
	/// </summary>
	void ControlShip(float nFrame)
	{
		pHurtWait -= nFrame;
		// Applies 1% drag each step.
		pMom *= 0.99f;
		gBackThruster.emit = false;
		gLeftThruster.emit = false;
		if (Input.GetKey(KeyCode.Space) || Input.GetKey(KeyCode.Mouse0))
		{
			pbulletwait += nFrame;
			if (pbulletwait > 0.2f)
			{
				gThrustSound.pitch = 0.5f;
				gBackThruster.emit = true;
				pMom += transform.forward * nFrame * 50 ;
				pspinwait = 0;
			}
			rigidbody.angularVelocity *= 0.9f;
		}
		else
		{
			gThrustSound.pitch = 0.45f;
			pspinwait -= nFrame;

			if (pbulletwait > 0 && pbulletwait < 0.4f)
			{
				Shoot();
				// Delays the idle spin for 0.1 s after a shot.
				pspinwait = 0.1f;
			}
			pbulletwait = 0;

			if (pspinwait <= 0 )
			{
				// A setting below 1 also bleeds speed. For example, 0.5 gives a factor of
				// (19+0.5)*0.05 = 0.975 per step.
				if (gSpinSetting < 1)
				{
					pMom *= (19 + gSpinSetting ) * 0.05f;
				}
				gLeftThruster.emit = true;
				rigidbody.angularVelocity += transform.up * nFrame * 90;
				rigidbody.angularVelocity *= gSpinSetting;
			}

		}
	}

	/// <summary>
	/// Each shot costs 0.2, so one unit from AddBullets buys five shots.
	/// </summary>
	void Shoot()
	{
		if (pBullets > 0)
		{
			GameObject nBullet = Instantiate(bulletPrefab, transform.position+transform.forward, Quaternion.identity) as GameObject;
			bulletScript nBullScript = nBullet.GetComponent("bulletScript")as bulletScript;
			nBullScript.pForward = transform.forward;
			nBullScript.pMummy = transform;
			nBullScript.pCam = pCam;
			pBullets -= 0.2f;
		}
	}
	
	/// <summary>
	/// The camera only moves when it is more than 10 units away. It aims for a point 10 units back
	/// and 0.5 up. Each of the four steps closes a dt fraction of the gap: at dt 0.02, about 7.8%
	/// in all.
	/// </summary>
	void DoCam(float nframe)
	{
		Vector3 dist = transform.position - pCam.transform.position;
		if (dist.magnitude > 10)
		{
			dist.Normalize();
			Vector3 nTargPos = transform.position - dist*10;
			Vector3 nUp = new Vector3(0, 0.5f, 0);
			nTargPos += nUp;
			pCam.transform.position += (nTargPos - pCam.transform.position)*nframe;
			pCam.transform.position += (nTargPos - pCam.transform.position)*nframe;
			pCam.transform.position += (nTargPos - pCam.transform.position)*nframe;
			pCam.transform.position += (nTargPos - pCam.transform.position)*nframe;
		}

		// The look target trails the ship by easing 15% per step.
		pBulletLook +=(transform.position - pBulletLook)*.15f;
		pCam.transform.LookAt(pBulletLook, Vector3.up);
	}

	public void Hurt(float nVal)
	{
		if (pLives > 0)
		{
			// FixedUpdate clears this effect on the next step while the ship is alive, so it only
			// persists after death.
			gColEffect.enabled = true;
			// pHurtWait counts down in ControlShip, so the hurt prefab spawns again only once it
			// falls below 1, at least 0.4 s later.
			if (pHurtWait < 1)
			{
				pHurtWait = 1.4f;
				Instantiate(gHurtPrefab, transform.position + transform.forward, Quaternion.identity);
			}
			pLives -= nVal;
			if (pLives <= 0)
			{
				Die();
			}
		}
	}

	/// <summary>
	/// Succeeds while any salvage remains and may go negative. For example, 5 minus 10 returns true
	/// at -5, and the next call clamps to 0 and returns false.
	/// </summary>
	public bool RecycleSalvage(int nVal)
	{
		if (pSalvage > 0)
		{
			pSalvage -= nVal;
			return true;
		}
		else
		{
			pSalvage = 0;
		}
		return false;
	}

	public void AddSalvage(int nVal)
	{
		pSalvage += nVal;
		if (pSalvage > 100)
		{
			pSalvage = 100;
		}
	}
	/// <summary>
	/// Refuses only at 100 or above. Otherwise it adds without clamping, so 95 plus 20 gives 115.
	/// </summary>
	public bool AddLives(int nVal)
	{
		if (pLives >= 100)
		{
			pLives = 100;
			return false;
		}
		pLives += nVal;
		return true;
	}
	
	public bool AddBullets(int nVal)
	{
		pBullets += nVal;
		if (pBullets > 100)
		{
			pBullets = 100;
			return false;
		}
		return true;
	}

	public void AddScore(int nVal)
	{
		gScore += nVal;
		// gOldScore accumulates the same points divided by a fixed float factor.
		gOldScore += nVal/7.21287f;
	}

	void OnGUI ()
	{
		GUI.skin = gGuiSkin;

		Rect nControlsRect = new Rect(Screen.width * 0.8f, Screen.height * 0.01f, Screen.width * 0.19f, Screen.height * 0.19f);
		
		int nTextX = Screen.width/5;
		
		int nBarL = (int) (Screen.width * 0.19f);
		int nTOff = Screen.height/100;

		if (pLives > 0)
		{
			if (!gFeedBool)
			{
				GUI.DrawTexture(nControlsRect, gFrameTex);
			}
			else
			{
				GUI.DrawTexture(nControlsRect, gFeedbackTex);
			}

			// Bar width is the value out of 100 applied to 19% of the screen width. For example,
			// width 1000 with 50 lives gives 95 px. The rows sit at 1, 3 and 5 hundredths of the
			// height.
			Rect nHealthBarRect = new Rect(Screen.width * 0.01f, nTOff, nBarL * pLives / 100, nTOff);
			GUI.DrawTexture(nHealthBarRect, gHealthBarTex);
			Rect nSalvageBarRect = new Rect(Screen.width * 0.01f, nTOff * 3, nBarL * pSalvage / 100, nTOff);
			GUI.DrawTexture(nSalvageBarRect, gSalvageBarTex);
			Rect nBulletBarRect = new Rect(Screen.width * 0.01f, nTOff * 5, nBarL * pBullets / 100, nTOff);
			GUI.DrawTexture(nBulletBarRect, gBulletBarTex);

			Rect nHealthSurroundRect = new Rect(Screen.width * 0.01f, nTOff, nBarL, nTOff);
			GUI.DrawTexture(nHealthSurroundRect, gHealthSurroundTex);
			Rect nSalvageSurroundRect = new Rect(Screen.width * 0.01f, nTOff * 3, nBarL, nTOff);
			GUI.DrawTexture(nSalvageSurroundRect, gHealthSurroundTex);
			Rect nBulletSurroundRect = new Rect(Screen.width * 0.01f, nTOff * 5, nBarL, nTOff);
			GUI.DrawTexture(nBulletSurroundRect, gHealthSurroundTex);
			
			GUI.Label (nControlsRect, "Score: " + gScore);	
			
			string nFeedBack = "";
			for (int i= 0;i < gFeedback.Length;i++)
			{
				nFeedBack += gFeedback[i] + "\n";
			}
			Rect nFeedBackRect = new Rect(nTextX, Screen.height * 0.01f, nTextX * 3, 100);
			GUI.Label(nFeedBackRect, nFeedBack);		
		}
		
		
	}
	
	public void CalmDown()
	{
		rigidbody.angularVelocity *= 0.8f;
		// pMom is reloaded from the velocity at the next FixedUpdate, so the result is written to
		// the rigidbody now.
		pMom *= 0.8f;
		rigidbody.velocity = pMom;
	}
	public void CalmDownLess()
	{
		rigidbody.angularVelocity *= 0.6f;
		pMom *= 0.9f;
		rigidbody.velocity = pMom;
	}
	
	public void BeamUp()
	{
		// Below height 45 it levels pitch and roll, keeps yaw and lifts at 5 units per second.
		// Above 45 a live ship ends the level.
		if (transform.position.y < 45)
		{
			Vector3 nAngles = transform.rotation.eulerAngles;
			nAngles.x = 0;
			nAngles.z = 0;
			transform.rotation = Quaternion.Euler(nAngles);
			rigidbody.angularVelocity *= 0.8f;
			pMom *= 0.8f;
			pMom.y = 5;
			rigidbody.velocity = pMom;
		}
		else if (pLives > 0)
		{
			gColEffect.enabled = false;
			// Zero lives stops ControlShip and hides the HUD.
			pLives = 0;
			gBackThruster.emit = false;
			gLeftThruster.emit = false;
			if (GameScript.gLevel == "A1")
			{
				GameScript.gLevel = "Site2";
				Application.LoadLevel(GameScript.gLevel);
				Feedback("Now on to site 2.");
				Feedback("You know the score.");
			}
			else
			{
				GameOverScript.gFinalText = "Mission Success!\n Despite Heavy Casualties, we have established a working mining system on A1.\n";
				GameOverScript.gFinalText += "The Zarong council will be pleased.\n\n";
				Instantiate(gGameOver, transform.position + transform.forward, Quaternion.identity);
			}
		}
	}
	
	public void Die()
	{
		pLives = 0;
		gMesh.material = gDeadMat;
		gBackThruster.emit = false;
		gLeftThruster.emit = false;
		Instantiate(gGameOver, transform.position + transform.forward, Quaternion.identity);
		GameOverScript.gFinalText = "Mission Failiure!\n We have lost contact with all ground crew and, sadly, I can't risk yet more lives with a rescue party.\n\n";
	}

	/// <summary>
	/// Needs gGoody, which is set in Start. The sound plays on every call, but a message equal to
	/// the current gFeedText is not queued again until the timer clears it.
	/// </summary>
	public static void Feedback(string nString)
	{
		gGoody.gCamAlertSound.Play();
		if (gFeedText != nString)
		{
			string[] nFeedback = new string[gFeedback.Length+1];
			gFeedback.CopyTo(nFeedback, 0);
			nFeedback[gFeedback.Length] = nString;
			gFeedback = nFeedback;
			gFeedTime = 6;
			gFeedText = nString;
			gFeedBool = true;
		}
	}
}
