// The host's part: the levels that were Unity scenes, laid out in code, with blank placeholders for the art.
using System;
using UnityEngine;

public static class Levels
{
	public static void Register()
	{
		Player.gLevels["Titles"] = Titles;
		Player.gLevels["A1"] = Site;
		Player.gLevels["Site2"] = Site;
		Physics.gravity = new Vector3(0, -100, 0);	// the game's gravity: a mine holds its height with 2 a frame
		Player.gGround = p => p.x > -45 && p.x < -20 && p.z > -20 && p.z < 20 ? -10 : 0;	// the lava pit beside the start
	}

	static void Titles()
	{
		TitleScript t = Make("Titles", 0, 0, 0).AddComponent<TitleScript>();
		t.gGuiSkin = new GUISkin();
		t.gTitleTex = Art<Texture>("title");
	}

	// A1 and Site2: the ship starts at the Repair Centre heading +z, along a course that ends at the mothership
	static void Site()
	{
		GameObject nShip = Make("Spinner", 0, 0, 0);
		nShip.AddComponent<Rigidbody>();
		Ball(nShip, 1, false);
		goodyScript g = nShip.AddComponent<goodyScript>();
		g.gGuiSkin = new GUISkin();
		g.gMesh = nShip.AddComponent<MeshRenderer>();
		g.gMesh.material = Art<Material>("spinner");
		g.gDeadMat = Art<Material>("dead");
		g.pCam = Make("Camera", 0, 3, -10);
		g.gInsideCam = Part(nShip, "Inside camera", 0, 0, 0).AddComponent<Camera>();
		g.gBackThruster = Part(nShip, "Back thruster", 0, 0, -1).AddComponent<ParticleEmitter>();
		g.gLeftThruster = Part(nShip, "Left thruster", -1, 0, 0).AddComponent<ParticleEmitter>();
		g.gThrustSound = nShip.AddComponent<AudioSource>();
		g.gCamAlertSound = g.pCam.AddComponent<AudioSource>();
		g.gHealthBarTex = Art<Texture>("shields");
		g.gSalvageBarTex = Art<Texture>("salvage");
		g.gBulletBarTex = Art<Texture>("ammo");
		g.gHealthSurroundTex = Art<Texture>("bar");
		g.gFeedbackTex = Art<Texture>("news");
		g.gFrameTex = Art<Texture>("frame");
		g.gColEffect = g.pCam.AddComponent<NoiseEffect>();
		g.gColEffect.enabled = false;
		g.bulletPrefab = Timed(Prefab("Bullet"), 2);
		Ball(g.bulletPrefab, 0.5f, true);
		g.bulletPrefab.AddComponent<bulletScript>();
		g.gHurtPrefab = Timed(Prefab("Hurt"), 1);
		g.gGameOver = Prefab("Game over");
		GameOverScript o = g.gGameOver.AddComponent<GameOverScript>();
		o.gGuiSkin = new GUISkin();
		o.gGameOverTex = Art<Texture>("game over");
		ShadowScript s = Make("Shadow", 0, 0, 0).AddComponent<ShadowScript>();
		s.gMeAndMyShadow = nShip;
		s.gUpwards = new Vector3(0, 0.1f, 0);

		Station(Make("Repair Centre", 0, 0, 0).AddComponent<RepairShopScript>(), 12);
		for (int i = 20; i < 70; i += 5)
		{
			Salvage(Make("Salvage", 0, 0, i));
		}
		Station(Make("Ammo Converter", 0, 0, 90).AddComponent<RearmShopScript>(), 12);
		MakeSurvivorScript m = Make("Survivor spawner", 10, 0, 130).AddComponent<MakeSurvivorScript>();
		m.gSurvivors = Prefab("Survivor");
		m.gSpread = 10;
		m.gMin = 2;
		m.gMax = 5;
		SurvivorScript v = m.gSurvivors.AddComponent<SurvivorScript>();
		v.gAnim = m.gSurvivors.AddComponent<Animation>();
		v.gRunning = Art<AnimationClip>("running");
		v.gWaving = Art<AnimationClip>("waving");
		v.gMyController = Controller(m.gSurvivors, 0.5f);
		v.gThrustValue = 5;
		v.gAlertValue = 40;
		v.gWaitValue = 10;
		v.gCloseEnough = 4;
		Thumper(6, 170);
		Thumper(-6, 200);
		Make("Mine wheel", 30, 0, 185).AddComponent<MineWheelScript>();
		GameObject d = Make("Destroyed spinner", 15, 0, 240);
		d.AddComponent<Rigidbody>();
		d.AddComponent<DeadSpinnerScript>();
		GameObject c = Make("Checkpoint", 0, 0, 270);
		Ball(c, 4, true);
		checkpointscript k = c.AddComponent<checkpointscript>();
		k.goody = nShip;
		k.particle = c.AddComponent<ParticleEmitter>();
		k.plight = c.AddComponent<Light>();
		Station(Make("Mothership", 0, 50, 310).AddComponent<MotherShipScript>(), 20);
		Make("Planet", 0, 300, 1000).AddComponent<PlanetScript>();
		for (int i = -1; i <= 1; i += 2)
		{
			GameObject u = Make("Mushroom", 15 * i, 0, 50 + 60 * i);
			u.AddComponent<Rigidbody>();
			u.AddComponent<MushScript>();
		}
		Make("Lava", -30, -9, 0).AddComponent<LavaScript>();

		GameScript w = Make("Game", 0, 0, 0).AddComponent<GameScript>();
		w.gSkyBox = g.pCam.AddComponent<Skybox>();
		w.gSkyBox.material = Art<Material>("sky");
		w.gSun = Make("Sun", 0, 100, 0).AddComponent<Light>();
		w.gGoody = nShip;
		w.gDayColor = new Color(0.5f, 0.6f, 0.9f);
		w.gNightColor = new Color(0.05f, 0.05f, 0.2f);
		w.gDayFog = new Color(0.7f, 0.6f, 0.5f);
		w.gNightFog = new Color(0.1f, 0.1f, 0.2f);
		w.gDaySun = new Color(1, 0.95f, 0.8f);
		w.gNightSun = new Color(0.2f, 0.2f, 0.4f);
		w.gMaxBaddies = 20;
		w.gSpawnPoints = new Transform[] { Make("Spawn", 60, 5, 100).transform, Make("Spawn", -60, 5, 150).transform, Make("Spawn", 60, 5, 220).transform, Make("Spawn", -60, 5, 280).transform };
		GameObject nBit = Salvage(Prefab("Salvage bit"));
		GameObject nSplat = Timed(Prefab("Splat"), 3);
		splatscript p = nSplat.AddComponent<splatscript>();
		p.gHowMany = 3;
		p.gWhatBit = nBit;
		p.gHowHard = 10;

		w.gJellyBirds = Enemy("JellyBird", nSplat, 2, 10);
		BadJellyScript j = w.gJellyBirds.AddComponent<BadJellyScript>();
		j.gMyModel = Part(w.gJellyBirds, "Model", 0, 0, 0).transform;
		j.gMyController = Controller(w.gJellyBirds, 1.5f);
		j.gThrustValue = 8;
		j.gAlertValue = 30;
		Touch(w.gJellyBirds);
		w.gSlompers = Enemy("Slomper", nSplat, 4, 20);
		BadSlomperScript l = w.gSlompers.AddComponent<BadSlomperScript>();
		l.gMyModel = Part(w.gSlompers, "Model", 0, 0, 0).transform;
		l.gMyModel.localScale = new Vector3(2, 2, 2);
		l.gMyAudio = w.gSlompers.AddComponent<AudioSource>();
		l.gMyController = Controller(w.gSlompers, 1.5f);
		l.gThrustValue = 15;
		l.gAlertValue = 40;
		Touch(w.gSlompers);
		w.gRamShips = Enemy("RamShip", nSplat, 3, 30);
		BadRamshipScript r = w.gRamShips.AddComponent<BadRamshipScript>();
		r.gMyController = Controller(w.gRamShips, 1.5f);
		r.gThrustValue = 20;
		r.gAlertValue = 50;
		Touch(w.gRamShips);
		w.gMines = Enemy("Mine", nSplat, 3, 40);
		w.gMines.AddComponent<Rigidbody>();
		Ball(w.gMines, 1.5f, false);
		BadSpinnerScript n = w.gMines.AddComponent<BadSpinnerScript>();
		n.gThrustValue = 20;
		n.gAlertValue = 40;
		Touch(Part(w.gMines, "Front tine", 0, 0, 2));
	}

	static GameObject Make(string nName, float nX, float nY, float nZ)
	{
		GameObject o = new GameObject(nName);
		o.transform.position = new Vector3(nX, nY, nZ);
		return o;
	}

	static GameObject Part(GameObject nParent, string nName, float nX, float nY, float nZ)
	{
		GameObject o = Make(nName, nX, nY, nZ);
		o.transform.parent = nParent.transform;
		return o;
	}

	static GameObject Prefab(string nName)
	{
		return Player.Prefab(Make(nName, 0, 0, 0));
	}

	static T Art<T>(string nName) where T : UnityEngine.Object, new()
	{
		return new T { name = nName };
	}

	static void Ball(GameObject nObject, float nRadius, bool nTrigger)
	{
		Collider c = nObject.AddComponent<Collider>();
		c.radius = nRadius;
		c.isTrigger = nTrigger;
	}

	static CharacterController Controller(GameObject nObject, float nRadius)
	{
		CharacterController c = nObject.AddComponent<CharacterController>();
		c.radius = nRadius;
		return c;
	}

	static GameObject Timed(GameObject nObject, float nLifetime)
	{
		nObject.AddComponent<TimedDestroyScript>().gLifetime = nLifetime;
		return nObject;
	}

	static GameObject Salvage(GameObject nObject)
	{
		SalvageScript s = nObject.AddComponent<SalvageScript>();
		s.gMyRigidbody = nObject.AddComponent<Rigidbody>();
		s.gCloseEnough = 3;
		return nObject;
	}

	// the Repair Centre, the Ammo Converter and the mothership each have a light, a sound and a reach
	static void Station(MonoBehaviour nStation, float nCloseEnough)
	{
		dynamic d = nStation;
		d.gLight = nStation.gameObject.AddComponent<Light>();
		d.gAudio = nStation.gameObject.AddComponent<AudioSource>();
		d.gCloseEnough = nCloseEnough;
	}

	static void Thumper(float nX, float nZ)
	{
		ThumperScript t = Make("Thumper", nX, 0, nZ).AddComponent<ThumperScript>();
		t.gBase = Part(t.gameObject, "Base", 0, 0, 0).transform;
		t.gTop = Part(t.gameObject, "Top", 0, 0, 0).transform;
		t.gSound = t.gameObject.AddComponent<AudioSource>();
		t.gAlertValue = 10;
	}

	static GameObject Enemy(string nName, GameObject nSplat, float nArmour, int nScore)
	{
		GameObject o = Prefab(nName);
		BaddyScript b = o.AddComponent<BaddyScript>();
		b.deathPrefab = nSplat;
		b.gArmour = nArmour;
		b.gScoreUp = nScore;
		return o;
	}

	static void Touch(GameObject nObject)
	{
		nObject.AddComponent<BadToTouchScript>().gTouchDist = 3;
	}
}
