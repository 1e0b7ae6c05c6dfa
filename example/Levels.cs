// The host's part: the levels that were Unity scenes, laid out in code, with blank placeholders for the art.
using System;
using UnityEngine;

public static class Levels
{
	/// <summary>
	/// Fills the name-to-builder table that Player.LoadLevel reads and sets the world physics. It
	/// must run before any level loads, because LoadLevel indexes gLevels directly and an
	/// unregistered name throws KeyNotFoundException.
	/// </summary>
	public static void Register()
	{
		Player.gLevels["Titles"] = Titles;
		// A1 and Site2 share one builder, so both levels have the same layout; only the name
		// passed to Player.LoadLevel differs.
		Player.gLevels["A1"] = Site;
		Player.gLevels["Site2"] = Site;
		// Player.Simulate adds gravity times deltaTime to every rigidbody's velocity, so at the
		// default 0.02 s frame each body gains 2 downward per frame.
		Physics.gravity = new Vector3(0, -100, 0);	// the game's gravity: a mine holds its height with 2 a frame
		// Simulate clamps a body's height to this value at its next position. At (-30, y, 0) the
		// ground is -10, while x = -20 lies outside the open bounds and gives 0. The Lava object
		// made at (-30, -9, 0) sits in this pit.
		Player.gGround = p => p.x > -45 && p.x < -20 && p.z > -20 && p.z < 20 ? -10 : 0;	// the lava pit beside the start
	}

	static void Titles()
	{
		// Fields set after AddComponent, here and below, are in place before any Awake, because
		// Player.LoadLevel sets pLoading while the builder runs and awakens the whole level only
		// after it returns.
		TitleScript nTitle = Make("Titles", 0, 0, 0).AddComponent<TitleScript>();
		nTitle.gGuiSkin = new GUISkin();
		// Art returns a blank asset that carries only its name. GUI.DrawTexture prints that name
		// with the drawn size, which is how HUD images show up as text such as "(shields 76x6)".
		nTitle.gTitleTex = Art<Texture>("title");
	}

	// A1 and Site2: the ship starts at the Repair Centre heading +z, along a course that ends at the mothership
	static void Site()
	{
		// The ship's ball is solid, with radius 1. Simulate pairs two colliders only when one is a
		// trigger, so the ship registers touches only with triggers.
		GameObject nShip = Make("Spinner", 0, 0, 0);
		nShip.AddComponent<Rigidbody>();
		Ball(nShip, 1, false);
		goodyScript nGoody = nShip.AddComponent<goodyScript>();
		nGoody.gGuiSkin = new GUISkin();
		nGoody.gMesh = nShip.AddComponent<MeshRenderer>();
		nGoody.gMesh.material = Art<Material>("spinner");
		nGoody.gDeadMat = Art<Material>("dead");
		// The follow camera is its own root object, 3 up and 10 back from the origin; the inside
		// camera and thrusters below are children made with Part.
		nGoody.pCam = Make("Camera", 0, 3, -10);
		nGoody.gInsideCam = Part(nShip, "Inside camera", 0, 0, 0).AddComponent<Camera>();
		nGoody.gBackThruster = Part(nShip, "Back thruster", 0, 0, -1).AddComponent<ParticleEmitter>();
		nGoody.gLeftThruster = Part(nShip, "Left thruster", -1, 0, 0).AddComponent<ParticleEmitter>();
		nGoody.gThrustSound = nShip.AddComponent<AudioSource>();
		nGoody.gCamAlertSound = nGoody.pCam.AddComponent<AudioSource>();
		nGoody.gHealthBarTex = Art<Texture>("shields");
		nGoody.gSalvageBarTex = Art<Texture>("salvage");
		nGoody.gBulletBarTex = Art<Texture>("ammo");
		nGoody.gHealthSurroundTex = Art<Texture>("bar");
		nGoody.gFeedbackTex = Art<Texture>("news");
		nGoody.gFrameTex = Art<Texture>("frame");
		nGoody.gColEffect = nGoody.pCam.AddComponent<NoiseEffect>();
		nGoody.gColEffect.enabled = false;
		// Bullets are a prefab: a radius 0.5 trigger that carries a 2 s lifetime, so each copy
		// goes away after that time.
		nGoody.bulletPrefab = Timed(Prefab("Bullet"), 2);
		Ball(nGoody.bulletPrefab, 0.5f, true);
		nGoody.bulletPrefab.AddComponent<bulletScript>();
		nGoody.gHurtPrefab = Timed(Prefab("Hurt"), 1);
		nGoody.gGameOver = Prefab("Game over");
		GameOverScript nGameOver = nGoody.gGameOver.AddComponent<GameOverScript>();
		nGameOver.gGuiSkin = new GUISkin();
		nGameOver.gGameOverTex = Art<Texture>("game over");
		// The shadow is given the ship and a 0.1 upward offset, and the tests expect it exactly at
		// the ship's position plus that offset.
		ShadowScript nShadow = Make("Shadow", 0, 0, 0).AddComponent<ShadowScript>();
		nShadow.gMeAndMyShadow = nShip;
		nShadow.gUpwards = new Vector3(0, 0.1f, 0);

		// The course runs along +z: Repair Centre at 0, salvage from 20, Ammo Converter at 90,
		// survivors near 130, thumpers at 170 and 200, the wreck at 240, the checkpoint at 270 and
		// the mothership at 310.
		Station(Make("Repair Centre", 0, 0, 0).AddComponent<RepairShopScript>(), 12);
		// i takes 20, 25, …, 65, giving ten salvage pieces 5 apart; the pickup test counts
		// collected pieces as 10 minus those left.
		for (int i = 20; i < 70; i += 5)
		{
			Salvage(Make("Salvage", 0, 0, i));
		}
		Station(Make("Ammo Converter", 0, 0, 90).AddComponent<RearmShopScript>(), 12);
		// The tests expect 2 to 4 survivors, each within 20 of this spawner.
		MakeSurvivorScript nSpawner = Make("Survivor spawner", 10, 0, 130).AddComponent<MakeSurvivorScript>();
		nSpawner.gSurvivors = Prefab("Survivor");
		nSpawner.gSpread = 10;
		nSpawner.gMin = 2;
		nSpawner.gMax = 5;
		// These scripts are set on the prefab itself. Player.Copy clones every component and
		// repoints references inside the object to the copy's own parts, so a copy's gAnim and
		// gMyController refer to its own components.
		SurvivorScript nSurvivor = nSpawner.gSurvivors.AddComponent<SurvivorScript>();
		nSurvivor.gAnim = nSpawner.gSurvivors.AddComponent<Animation>();
		nSurvivor.gRunning = Art<AnimationClip>("running");
		nSurvivor.gWaving = Art<AnimationClip>("waving");
		nSurvivor.gMyController = Controller(nSpawner.gSurvivors, 0.5f);
		nSurvivor.gThrustValue = 5;
		nSurvivor.gAlertValue = 40;
		nSurvivor.gWaitValue = 10;
		nSurvivor.gCloseEnough = 4;
		Thumper(6, 170);
		Thumper(-6, 200);
		Make("Mine wheel", 30, 0, 185).AddComponent<MineWheelScript>();
		GameObject nWreck = Make("Destroyed spinner", 15, 0, 240);
		nWreck.AddComponent<Rigidbody>();
		nWreck.AddComponent<DeadSpinnerScript>();
		GameObject nCheckpoint = Make("Checkpoint", 0, 0, 270);
		// This radius 4 trigger meets the ship's radius 1 once their centres are closer than 5.
		// Simulate sends OnTriggerEnter only on the first frame of each touch.
		Ball(nCheckpoint, 4, true);
		checkpointscript nCheckScript = nCheckpoint.AddComponent<checkpointscript>();
		nCheckScript.goody = nShip;
		nCheckScript.particle = nCheckpoint.AddComponent<ParticleEmitter>();
		nCheckScript.plight = nCheckpoint.AddComponent<Light>();
		// The mothership floats 50 up and reaches 20, while the two other stations reach 12.
		Station(Make("Mothership", 0, 50, 310).AddComponent<MotherShipScript>(), 20);
		Make("Planet", 0, 300, 1000).AddComponent<PlanetScript>();
		// i is -1, then 1, which places mushrooms at (-15, 0, -10) and (15, 0, 110).
		for (int i = -1; i <= 1; i += 2)
		{
			GameObject nMushroom = Make("Mushroom", 15 * i, 0, 50 + 60 * i);
			nMushroom.AddComponent<Rigidbody>();
			nMushroom.AddComponent<MushScript>();
		}
		Make("Lava", -30, -9, 0).AddComponent<LavaScript>();

		GameScript nGame = Make("Game", 0, 0, 0).AddComponent<GameScript>();
		nGame.gSkyBox = nGoody.pCam.AddComponent<Skybox>();
		nGame.gSkyBox.material = Art<Material>("sky");
		nGame.gSun = Make("Sun", 0, 100, 0).AddComponent<Light>();
		nGame.gGoody = nShip;
		nGame.gDayColor = new Color(0.5f, 0.6f, 0.9f);
		nGame.gNightColor = new Color(0.05f, 0.05f, 0.2f);
		nGame.gDayFog = new Color(0.7f, 0.6f, 0.5f);
		nGame.gNightFog = new Color(0.1f, 0.1f, 0.2f);
		nGame.gDaySun = new Color(1, 0.95f, 0.8f);
		nGame.gNightSun = new Color(0.2f, 0.2f, 0.4f);
		nGame.gMaxBaddies = 20;
		// The four spawn points alternate sides, 60 out from the course and 5 up.
		nGame.gSpawnPoints = new Transform[] { Make("Spawn", 60, 5, 100).transform, Make("Spawn", -60, 5, 150).transform, Make("Spawn", 60, 5, 220).transform, Make("Spawn", -60, 5, 280).transform };
		// The bit gets the same salvage setup as the course pieces but stays a prefab. The splat
		// holds it with gHowMany 3, and the shooting test expects three new salvage pieces after a
		// kill.
		GameObject nBit = Salvage(Prefab("Salvage bit"));
		GameObject nSplat = Timed(Prefab("Splat"), 3);
		splatscript nSplatScript = nSplat.AddComponent<splatscript>();
		nSplatScript.gHowMany = 3;
		nSplatScript.gWhatBit = nBit;
		nSplatScript.gHowHard = 10;

		// All four enemy kinds share one splat as their death prefab. Armour and score are 2/10
		// for jellybirds, 4/20 for slompers, 3/30 for ram ships and 3/40 for mines.
		nGame.gJellyBirds = Enemy("JellyBird", nSplat, 2, 10);
		BadJellyScript nJelly = nGame.gJellyBirds.AddComponent<BadJellyScript>();
		nJelly.gMyModel = Part(nGame.gJellyBirds, "Model", 0, 0, 0).transform;
		nJelly.gMyController = Controller(nGame.gJellyBirds, 1.5f);
		nJelly.gThrustValue = 8;
		nJelly.gAlertValue = 30;
		Touch(nGame.gJellyBirds);
		nGame.gSlompers = Enemy("Slomper", nSplat, 4, 20);
		BadSlomperScript nSlomper = nGame.gSlompers.AddComponent<BadSlomperScript>();
		nSlomper.gMyModel = Part(nGame.gSlompers, "Model", 0, 0, 0).transform;
		// The slomper model is scaled 2. Its bounce sets y to half its stored scale, and the hop
		// test checks for this as a y below 2.
		nSlomper.gMyModel.localScale = new Vector3(2, 2, 2);
		nSlomper.gMyAudio = nGame.gSlompers.AddComponent<AudioSource>();
		nSlomper.gMyController = Controller(nGame.gSlompers, 1.5f);
		nSlomper.gThrustValue = 15;
		nSlomper.gAlertValue = 40;
		Touch(nGame.gSlompers);
		nGame.gRamShips = Enemy("RamShip", nSplat, 3, 30);
		BadRamshipScript nRamship = nGame.gRamShips.AddComponent<BadRamshipScript>();
		nRamship.gMyController = Controller(nGame.gRamShips, 1.5f);
		nRamship.gThrustValue = 20;
		nRamship.gAlertValue = 50;
		Touch(nGame.gRamShips);
		nGame.gMines = Enemy("Mine", nSplat, 3, 40);
		nGame.gMines.AddComponent<Rigidbody>();
		Ball(nGame.gMines, 1.5f, false);
		BadSpinnerScript nMine = nGame.gMines.AddComponent<BadSpinnerScript>();
		nMine.gThrustValue = 20;
		nMine.gAlertValue = 40;
		// The mine's touch check is placed on a child made 2 along +z, not on the mine body.
		Touch(Part(nGame.gMines, "Front tine", 0, 0, 2));
	}

	static GameObject Make(string nName, float nX, float nY, float nZ)
	{
		GameObject nObject = new GameObject(nName);
		nObject.transform.position = new Vector3(nX, nY, nZ);
		return nObject;
	}

	/// <summary>
	/// The child is positioned first and parented second. It reaches the frame loop only through
	/// its parent, because Player.Find walks each root's children.
	/// </summary>
	static GameObject Part(GameObject nParent, string nName, float nX, float nY, float nZ)
	{
		GameObject nObject = Make(nName, nX, nY, nZ);
		nObject.transform.parent = nParent.transform;
		return nObject;
	}

	static GameObject Prefab(string nName)
	{
		// Player.Prefab removes the object from the roots that Find walks, so none of its scripts
		// run until a copy is made.
		return Player.Prefab(Make(nName, 0, 0, 0));
	}

	static T Art<T>(string nName) where T : UnityEngine.Object, new()
	{
		// T must have a public parameterless constructor; every asset made here is a named blank
		// with no content.
		return new T { name = nName };
	}

	static void Ball(GameObject nObject, float nRadius, bool nTrigger)
	{
		// radius and isTrigger feed Simulate's overlap test: a pair touches when one is a trigger,
		// they belong to different objects, and their centres are nearer than the sum of their
		// radii.
		Collider nCollider = nObject.AddComponent<Collider>();
		nCollider.radius = nRadius;
		nCollider.isTrigger = nTrigger;
	}

	static CharacterController Controller(GameObject nObject, float nRadius)
	{
		CharacterController nController = nObject.AddComponent<CharacterController>();
		nController.radius = nRadius;
		return nController;
	}

	static GameObject Timed(GameObject nObject, float nLifetime)
	{
		// Returns the same object so the call can wrap Prefab and be chained with Ball and
		// AddComponent.
		nObject.AddComponent<TimedDestroyScript>().gLifetime = nLifetime;
		return nObject;
	}

	static GameObject Salvage(GameObject nObject)
	{
		SalvageScript nSalvage = nObject.AddComponent<SalvageScript>();
		nSalvage.gMyRigidbody = nObject.AddComponent<Rigidbody>();
		// Both the course salvage and the splat's bits use this 3 as their pickup reach.
		nSalvage.gCloseEnough = 3;
		return nObject;
	}

	// the Repair Centre, the Ammo Converter and the mothership each have a light, a sound and a reach
	static void Station(MonoBehaviour nStation, float nCloseEnough)
	{
		// The three station scripts are used through dynamic so one helper can set their
		// like-named gLight, gAudio and gCloseEnough. Binding happens at run time, so a script
		// lacking one of these members throws while the level is being built.
		dynamic nScript = nStation;
		nScript.gLight = nStation.gameObject.AddComponent<Light>();
		nScript.gAudio = nStation.gameObject.AddComponent<AudioSource>();
		nScript.gCloseEnough = nCloseEnough;
	}

	static void Thumper(float nX, float nZ)
	{
		ThumperScript nThumper = Make("Thumper", nX, 0, nZ).AddComponent<ThumperScript>();
		nThumper.gBase = Part(nThumper.gameObject, "Base", 0, 0, 0).transform;
		nThumper.gTop = Part(nThumper.gameObject, "Top", 0, 0, 0).transform;
		nThumper.gSound = nThumper.gameObject.AddComponent<AudioSource>();
		// Both thumpers share this alert value of 10.
		nThumper.gAlertValue = 10;
	}

	static GameObject Enemy(string nName, GameObject nSplat, float nArmour, int nScore)
	{
		// Every enemy starts as a prefab carrying a BaddyScript, and the kind-specific script is
		// added by the caller afterwards.
		GameObject nEnemy = Prefab(nName);
		BaddyScript nBaddy = nEnemy.AddComponent<BaddyScript>();
		nBaddy.deathPrefab = nSplat;
		nBaddy.gArmour = nArmour;
		nBaddy.gScoreUp = nScore;
		return nEnemy;
	}

	static void Touch(GameObject nObject)
	{
		// Whatever object receives BadToTouchScript gets a reach of 3.
		nObject.AddComponent<BadToTouchScript>().gTouchDist = 3;
	}
}
