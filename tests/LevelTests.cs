/*
 * Plays the A1 layout from Levels through the text player and checks each feature by what OnGUI
 * drew, by components found with Player.Find, and by the scripts' static fields. Play is the
 * common start, also used by GameOverTests. Bar reads HUD widths from the screen text, and Spawn
 * copies a prefab into the level. Tests often move the ship directly through its transform and
 * rigidbody, then run frames with Program.Do.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// the levels A1 and Site2 as the example lays them out, played from the title screen
public class LevelTests
{
	// Play, holding Space while the Repair Centre charges the shields
	public static goodyScript Play()
	{
		Program.Start();
		// A short wait lets the title screen draw its buttons; GUI.Button takes a click only for a
		// button drawn that frame.
		Program.Do("wait 0.1");
		Program.Do("click Play");
		// The ship starts at the Repair Centre at the origin, and Space is held there for 1.2 s.
		Program.Do("hold 1.2");
		return goodyScript.gGoody;
	}

	// the width the HUD draws a bar at
	static int Bar(string nName)
	{
		int i = Player.gScreen.IndexOf("(" + nName + " ");
		// Example: in "(shields 76x6)", the "(", the name and the space are skipped, and "76x6)"
		// split at x gives 76. A result of -1 means the bar was not drawn.
		return i < 0 ? -1 : int.Parse(Player.gScreen.Substring(i + nName.Length + 2).Split('x')[0]);
	}

	static T Find<T>() where T : Component
	{
		// Returns the first match in root-walk order and throws if there is none.
		return Player.Find<T>()[0];
	}

	static GameObject Spawn(GameObject nPrefab, Vector3 nAt)
	{
		return (GameObject)Object.Instantiate(nPrefab, nAt, Quaternion.identity);
	}

	static float Distance(Component a, Component b)
	{
		return (a.transform.position - b.transform.position).magnitude;
	}

	[Fact]
	public void TheRepairCentreChargesTheShieldsAndTheHudShows()
	{
		Play();
		RepairShopScript r = Find<RepairShopScript>();
		Assert.True(r.gLight.enabled && r.gAudio.isPlaying);
		foreach (string s in new[] { "This is the Repair Centre", "Get Sheild Energy for salvage here", "(shields 76x6)", "(salvage 0x6)", "(ammo 0x6)", "Score: " })
		{
			Assert.Contains(s, Player.gScreen);
		}
		Program.Do("hold 1");
		Assert.False(r.gLight.enabled || r.gAudio.isPlaying);
		Program.Do("wait 10");
		Assert.DoesNotContain("This is the Repair Centre", Player.gScreen);
	}

	[Theory]
	[InlineData(1f, 7f)]
	[InlineData(0.5f, 1.8f)]
	public void HoldingThrustsAfterAFifthAndLettingGoSpinsBySetting(float nSetting, float nSpin)
	{
		goodyScript.gSpinSetting = nSetting;
		goodyScript g = Play();
		Program.Do("wait 2");
		// With setting 1, the expected 7 is the angular speed cap that Player.Simulate applies.
		Assert.Equal(nSpin, g.rigidbody.angularVelocity.magnitude, 2);
		float v = g.rigidbody.velocity.magnitude;
		Program.Do("hold 0.18");
		// A hold shorter than a fifth of a second must not add speed.
		Assert.True(g.rigidbody.velocity.magnitude <= v);
		Program.Do("hold 0.5");
		Assert.True(g.rigidbody.velocity.magnitude > v + 10);
		Assert.InRange((g.pCam.transform.position - g.transform.position).magnitude, 0, 12);
		// The setting is static, so it is restored for later tests.
		goodyScript.gSpinSetting = 1;
	}

	[Fact]
	public void SalvagePickupsAddFiveEach()
	{
		Play();
		Program.Do("hold 0.9");
		// Ten pieces lie on the course, so the number missing is the number picked up.
		int n = 10 - Player.Find<SalvageScript>().Count;
		Assert.InRange(n, 1, 9);
		// The full bar is 152 wide for 100 units, and each pickup adds 5. With n = 2, the width is
		// (int)15.2 = 15.
		Assert.Equal((int)(152 * 5 * n / 100f), Bar("salvage"));
		Assert.Contains("Salvage added, Use this to replenish shields and ammo.", Player.gScreen);
	}

	[Fact]
	public void TheAmmoConverterTurnsSalvageIntoAmmoAndGivesItBackWhenFull()
	{
		goodyScript g = Play();
		Program.Do("hold 3.5");
		Assert.Contains("This is the Ammo Converter\nGet Ammo for salvage here", Player.gScreen);
		Assert.Equal(0, Bar("salvage"));
		// 76 is half of the 152-wide bar.
		Assert.Equal(76, Bar("ammo"));
		g.transform.position = Find<RearmShopScript>().transform.position;
		g.AddBullets(100);
		g.AddSalvage(10);
		Program.Do("wait 0.1");
		// Ammo is full after AddBullets(100), so the 10 salvage stays: 152 × 10 / 100 = 15.2,
		// drawn as 15.
		Assert.Equal(15, Bar("salvage"));
		Assert.Equal(152, Bar("ammo"));
	}

	[Fact]
	public void ATapShootsWhenThereIsAmmoAndTwoHitsKillAJellyBird()
	{
		goodyScript g = Play();
		g.transform.position = new Vector3(0, 0, -40);
		BaddyScript b = Find<BaddyScript>();
		int nScore = goodyScript.gScore, nCount = GameScript.gBadCount, nSalvage = Player.Find<SalvageScript>().Count;
		Program.Do("hold 0.1");
		Program.Do("wait 0.1");
		// Without ammo, the tap makes no bullet.
		Assert.Empty(Player.Find<bulletScript>());
		g.AddBullets(10);
		for (int i = 2; i > 0; i--)
		{
			Assert.Equal(i, b.gArmour);
			Program.Do("hold 0.1");
			// After each shot, the jellybird is moved 6 ahead of the ship into the bullet's path.
			b.transform.position = g.transform.position + g.transform.forward * 6;
			Program.Do("wait 0.2");
		}
		// b reads false once it is destroyed.
		Assert.False(b);
		Assert.Single(Player.Find<splatscript>());
		// 10 is the jellybird's score from Levels, and the three extra salvage pieces come from
		// the splat's gHowMany.
		Assert.Equal(nScore + 10, goodyScript.gScore);
		Assert.Equal(nCount, GameScript.gBadCount);
		Assert.Equal(16, Player.Find<BaddyScript>().Count);
		List<SalvageScript> nBits = Player.Find<SalvageScript>();
		Assert.Equal(nSalvage + 3, nBits.Count);
		g.transform.position = nBits[nBits.Count - 1].transform.position;
		Program.Do("wait 0.1");
		// Moving onto the last bit collects it, and the width follows the same 152 × 5 per piece
		// rule.
		Assert.Equal((int)(152 * 5 * (nBits.Count - Player.Find<SalvageScript>().Count) / 100f), Bar("salvage"));
	}

	[Fact]
	public void DaysTurnTheSkyAndBringTheirNewsAndWildlife()
	{
		Play();
		foreach (string s in new[] { "Day: 1", "All communications lost.", "Where are the rest of the crew?" })
		{
			Assert.Contains(s, Player.gScreen);
		}
		GameScript w = Find<GameScript>();
		Color nSky = w.gSkyBox.material.GetColor("_Tint"), nSun = w.gSun.color;
		Program.Do("wait 10");
		Assert.NotEqual(nSky, w.gSkyBox.material.GetColor("_Tint"));
		Assert.NotEqual(nSun, w.gSun.color);
		Assert.Equal(RenderSettings.fogColor, RenderSettings.ambientLight);
		List<BadJellyScript> nJellies = Player.Find<BadJellyScript>();
		Assert.Equal(16, nJellies.Count);
		// After ten seconds, none of the 16 jellybirds still sits on a spawn point.
		Assert.DoesNotContain(nJellies, j => System.Array.Exists(w.gSpawnPoints, p => Distance(p, j) < 0.1f));
		// far from the ship a jellybird keeps a heading for a while
		System.Reflection.FieldInfo nDir = typeof(BadJellyScript).GetField("pDir", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		// changedir replaces pDir with a random vector scaled by gThrustValue, so an unchanged
		// value means the heading was kept; at least one of the ten frames must keep it.
		BadJellyScript nFar = nJellies[0];
		int nKept = 0;
		for (int i = 0; i < 10; i++)
		{
			object d = nDir.GetValue(nFar);
			Program.Do("wait 0.02");
			nKept += d.Equals(nDir.GetValue(nFar)) ? 1 : 0;
		}
		Assert.InRange(nKept, 1, 10);
		string[] nNews = { "Be careful, we detect something mechanical nearby.", "Day: 3", "We're Under Attack!" };
		for (int nDay = 2; nDay <= 4; nDay++)
		{
			// Waits one second at a time until the static day counter reaches each day.
			while (GameScript.gDay < nDay)
			{
				Program.Do("wait 1");
			}
			Assert.Contains(nNews[nDay - 2], goodyScript.gFeedback);
		}
		Program.Do("wait 1");
		// The spawnable kinds are read from a private field and must appear in this order.
		Assert.Equal(new[] { w.gJellyBirds, w.gMines, w.gSlompers, w.gRamShips }, typeof(GameScript).GetField("gBadTypes", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(w));
		Assert.Equal(w.gMaxBaddies + 1, Player.Find<BaddyScript>().Count);
	}

	[Theory]
	[InlineData("gJellyBirds")]
	[InlineData("gRamShips")]
	[InlineData("gSlompers")]
	[InlineData("gMines")]
	public void WildlifeNearTheShipComesAtItAndHurtsItByTouch(string nKind)
	{
		goodyScript g = Play();
		// The prefab is read by field name, so each InlineData string must match a public
		// GameScript field. The copy starts 20 ahead on z.
		GameObject e = Spawn((GameObject)typeof(GameScript).GetField(nKind).GetValue(Find<GameScript>()), g.transform.position + new Vector3(0, 0, 20));
		Program.Do("wait 1");
		Assert.True(Distance(e.transform, g) < 19.5f);
		// Waits up to ten seconds for the shield bar to drop below 76.
		for (int i = 0; i < 10 && Bar("shields") == 76; i++)
		{
			Program.Do("wait 1");
		}
		Assert.InRange(Bar("shields"), 0, 75);
		Assert.True(nKind != "gJellyBirds" || System.Array.IndexOf(goodyScript.gFeedback, "Hostile life forms detected.") >= 0);
	}

	[Fact]
	public void ASlomperOnTheGroundHopsTowardTheShipOrAnywhereWhenItIsFar()
	{
		goodyScript g = Play();
		foreach (float nAway in new[] { 20f, 200f })
		{
			GameObject e = Spawn(Find<GameScript>().gSlompers, g.transform.position + new Vector3(nAway, 0, 0));
			BadSlomperScript s = e.GetComponent("BadSlomperScript") as BadSlomperScript;
			Program.Do("wait 0.1");
			// Height above 0, a playing sound and the squash set in bounce all show a hop; the
			// model's scale of 2, halved, falls below 2.
			Assert.True(e.transform.position.y > 0 && s.gMyAudio.isPlaying && s.gMyModel.localScale.y < 2);
			// At 20, inside the slomper's alert range of 40, the hop must move it back toward the
			// ship by more than 1. At 200 the heading is random, so x is not checked.
			Assert.True(nAway > 40 || e.transform.position.x < g.transform.position.x + nAway - 1);
		}
	}

	[Fact]
	public void SurvivorsAppearAroundTheSpawnerAndWander()
	{
		Play();
		List<SurvivorScript> s = Player.Find<SurvivorScript>();
		// The count is bounded by the spawner's gMin 2 and gMax 5.
		Assert.InRange(s.Count, 2, 4);
		Assert.InRange(Distance(s[0], Find<MakeSurvivorScript>()), 0, 20);
		Vector3 p = s[0].transform.position;
		Program.Do("wait 3");
		Assert.True((s[0].transform.position - p).magnitude > 1);
		Assert.True(s[0].gAnim.IsPlaying("running"));
	}

	[Fact]
	public void ASurvivorAlertedByTheShipRunsToItWavesAndIsRescued()
	{
		goodyScript g = Play();
		SurvivorScript s = Player.Find<SurvivorScript>()[0];
		// 20 is inside the survivor's alert range of 40, and the ship is stopped so it stays
		// there.
		g.transform.position = s.transform.position + new Vector3(0, 0, 20);
		g.rigidbody.velocity = Vector3.zero;
		for (int i = 0; i < 100 && !s.gAnim.IsPlaying("waving"); i++)
		{
			Program.Do("wait 0.1");
		}
		Assert.InRange(Distance(s, g), 0, 10);
		int nScore = goodyScript.gScore, nLeft = Player.Find<SurvivorScript>().Count;
		// 3 is inside the survivor's gCloseEnough of 4.
		g.transform.position = s.transform.position + new Vector3(0, 0, 3);
		Program.Do("wait 0.02");
		Assert.False(s);
		// Each survivor that is gone adds 20.
		Assert.Equal(nScore + 20 * (nLeft - Player.Find<SurvivorScript>().Count), goodyScript.gScore);
		Assert.Contains("We found a survivor.", goodyScript.gFeedback);
	}

	[Fact]
	public void AlongTheCourseTheThumpersStartTheSpinnerIsFoundAndTheCheckpointGoesOut()
	{
		Play();
		checkpointscript c = Find<checkpointscript>();
		Quaternion nWheel = Find<MineWheelScript>().transform.rotation;
		int nScore = goodyScript.gScore;
		// Holds Space one frame at a time until the wreck is found, recording the score from
		// before each frame.
		while (!DeadSpinnerScript.gDoesHeKnow)
		{
			nScore = goodyScript.gScore;
			Program.Do("hold 0.02");
			if (ThumperScript.gThumperOns == 1)
			{
				Assert.Contains("Thumper activated. 1 more to go.", goodyScript.gFeedback);
			}
			// On the frame all thumpers are on and the wheel has not yet turned, the score has
			// risen by 200.
			if (ThumperScript.gAllOn && Find<MineWheelScript>().transform.rotation.Equals(nWheel))
			{
				Assert.Equal(nScore + 200, goodyScript.gScore);
				Assert.Contains("Thumper activated. All thumpers operating, mining system online!\n Now let's get out of here.", goodyScript.gFeedback);
			}
		}
		// Finding the wreck added 100 on the last frame.
		Assert.Equal(nScore + 100, goodyScript.gScore);
		Assert.Contains("There is a destroyed spinner here.\nIs anybody trapped inside?", Player.gScreen);
		Assert.False(Find<MineWheelScript>().transform.rotation.Equals(nWheel));
		Assert.True(c.particle.emit && c.plight.enabled);
		Program.Do("hold 1");
		Assert.False(c.particle.emit || c.plight.enabled);
		// The wreck's message is posted only once.
		Assert.Single(goodyScript.gFeedback, "There is a destroyed spinner here.");
	}

	[Fact]
	public void TheMothershipSlowsTheShipUntilTheThumpersRunThenBeamsItUpToSite2AndToSuccess()
	{
		goodyScript g = Play();
		// Places the ship near the mothership at 310, moving at 30 along +z; within a second it
		// must be almost stopped at ground level.
		g.transform.position = new Vector3(0, 0, 300);
		g.rigidbody.velocity = new Vector3(0, 0, 30);
		Program.Do("wait 1");
		Assert.True(g.rigidbody.velocity.magnitude < 1 && g.transform.position.y == 0);
		// Starts a fresh game, and a 12-second hold flies the course.
		Play();
		Program.Do("hold 12");
		// Polls for up to 30 s until the level changes.
		for (int i = 0; i < 300 && GameScript.gLevel == "A1"; i++)
		{
			Program.Do("wait 0.1");
		}
		Assert.Equal("Site2", GameScript.gLevel);
		Assert.Contains("Now on to site 2.", goodyScript.gFeedback);
		Program.Do("hold 13");
		Program.Do("wait 20");
		Assert.Contains("Mission Success!", Player.gScreen);
	}

	[Fact]
	public void LavaBurnsTheShipUntilItDies()
	{
		goodyScript g = Play();
		// This point is inside the pit from Levels' ground function, with x between -45 and -20
		// and z between -20 and 20, beside the Lava object.
		g.transform.position = new Vector3(-30, 0, 0);
		g.rigidbody.velocity = Vector3.zero;
		Program.Do("wait 0.5");
		Assert.True(g.gColEffect.enabled);
		// The hurt copy is found by its name, "Hurt".
		Assert.Contains(Player.Find<TimedDestroyScript>(), t => t.gameObject.name == "Hurt");
		Program.Do("wait 6");
		// A dead ship shows gDeadMat.
		Assert.Equal(g.gDeadMat, g.gMesh.material);
		Assert.Contains("Mission Failiure!", Player.gScreen);
	}

	[Fact]
	public void ThePlanetTurnsMushroomsGrowAndSlowTheShadowFollowsAndTimedThingsGo()
	{
		goodyScript g = Play();
		Transform p = Find<PlanetScript>().transform;
		Quaternion r = p.rotation;
		MushScript m = Find<MushScript>();
		m.rigidbody.velocity = new Vector3(10, 0, 0);
		// The Hurt prefab lasts 1 s, so by 1.1 s the copy is gone.
		GameObject h = Spawn(g.gHurtPrefab, Vector3.zero);
		Program.Do("wait 1.1");
		Assert.False(p.rotation.Equals(r));
		Assert.NotEqual(new Vector3(1, 1, 1), m.transform.localScale);
		// The mushroom's push of 10 must have slowed to between 0.1 and 5.
		Assert.InRange(m.rigidbody.velocity.x, 0.1f, 5);
		// The shadow sits at the ship plus the 0.1 upward offset set in Levels.
		Assert.Equal(g.transform.position + new Vector3(0, 0.1f, 0), Find<ShadowScript>().transform.position);
		Assert.False(h);
	}
}
