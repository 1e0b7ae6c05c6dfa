/*
 * Tests drive the title screen through Program.Start and the text commands "wait", "click" and
 * "hold" passed to Program.Do, then check the text in Player.gScreen and static fields on the game
 * scripts. Menu restarts the program and clicks through a path of buttons. Tests share static
 * state, so parallel runs are turned off, and tests put back the spin, quality and screen modes
 * they change.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// the title screen, as the example starts it and the player's commands drive it
public class TitleTests
{
	/// <summary>
	/// With no arguments it only starts; each click comes after a 0.1 second wait.
	/// </summary>
	static void Menu(params string[] nClicks)
	{
		Program.Start();
		foreach (string c in nClicks)
		{
			Program.Do("wait 0.1");
			Program.Do("click " + c);
		}
	}

	static string Buttons()
	{
		// Keeps the lines that start with "[" and joins them with no separator, so an expected
		// value reads like "[640x480][Back]".
		return string.Concat(System.Array.FindAll(Player.gScreen.Split('\n'), l => l.StartsWith("[")));
	}

	[Fact]
	public void ShowsTheLogTheControlsTheTitleAndTheOptionsLitInTurn()
	{
		Menu();
		Program.Do("wait 0.1");
		foreach (string s in new[] { "Captain's Log: 7316", "Hold to thrust, Tap to shoot, and release to spin.", "(title ", "[Play]", "[Instructions]", "[Setup]", "[More games]", "> Play <" })
		{
			Assert.Contains(s, Player.gScreen);
		}
		// At 1.1 seconds the highlight is on Instructions; after 3 more seconds it is back on
		// Play.
		Program.Do("wait 1");
		Assert.Contains("> Instructions <", Player.gScreen);
		Program.Do("wait 3");
		Assert.Contains("> Play <", Player.gScreen);
	}

	[Fact]
	public void SpaceOrAClickChoosesOnceUntilLetGo()
	{
		Menu();
		Program.Do("wait 1.1");
		// A 1.5 second hold while Instructions is lit opens it only once; the short press that
		// follows returns to the log.
		Program.Do("hold 1.5");
		Assert.Contains("Avoid Lava, it burns!", Player.gScreen);
		Program.Do("wait 0.1");
		Program.Do("hold 0.1");
		Assert.Contains("Captain's Log: 7316", Player.gScreen);
		Program.Do("wait 0.1");
		Program.Do("click Setup");
		Program.Do("click Spin Speed");
		Assert.Contains("[Resolution]", Player.gScreen);
	}

	[Fact]
	public void InstructionsBackToTheMainMenu()
	{
		Menu("Instructions");
		Assert.Contains("Rescue the Survivors before activating the thumpers", Player.gScreen);
		Program.Do("wait 0.1");
		Program.Do("click");
		Assert.Contains("[More games]", Player.gScreen);
	}

	[Theory]
	[InlineData("Dizzy", 2f)]
	[InlineData("Default", 1f)]
	[InlineData("Medium", 0.7f)]
	[InlineData("Slower", 0.5f)]
	public void SpinSpeedSetsTheSpin(string nChoice, float nSpin)
	{
		Menu("Setup", "Spin Speed", nChoice);
		Assert.Equal(nSpin, goodyScript.gSpinSetting);
		Assert.Contains("[More games]", Player.gScreen);
		// Puts back the Default spin so later tests start from 1.
		goodyScript.gSpinSetting = 1;
	}

	[Fact]
	public void ResolutionListsTheScreensSizesAndSetsOne()
	{
		Menu("Setup", "Resolution");
		Assert.Equal("[640x480][800x600][1024x768][Back]", Buttons());

		Menu("Setup", "Resolution", "1024x768");
		Assert.Equal(768, Screen.height);
		Menu("Setup", "Resolution", "800x600");

		// a display lists each size once for every refresh rate
		Resolution[] nModes = Screen.resolutions;
		// Seven identical copies of the first mode; the menu must still list that size only once.
		Screen.resolutions = System.Array.ConvertAll(new int[7], i => nModes[0]);
		Menu("Setup", "Resolution");
		// Restored before the assert, so a failing check still leaves the real modes in place.
		Screen.resolutions = nModes;
		Assert.Equal("[640x480][Back]", Buttons());
	}

	[Fact]
	public void QualityListsSixLevelsAndSetsOne()
	{
		Menu("Setup", "Quality");
		Assert.Equal("[Fantastic][Beautiful][Good][Simple][Fast][Fastest][Back]", Buttons());
		Menu("Setup", "Quality", "Fastest");
		Assert.Equal(QualityLevel.Fastest, QualitySettings.currentLevel);
		QualitySettings.currentLevel = QualityLevel.Good;
	}

	[Fact]
	public void MoreGamesAndTheSiteCheckOpenMelvatro()
	{
		// Counts the console first, so only the two lines this test adds are compared.
		int n = Player.gConsole.Count;
		Menu("More games");
		Assert.Equal(new[] { "OpenURL http://www.melvatro.com/games.php", "OpenURL http://www.melvatro.com/" }, Player.gConsole.GetRange(n, 2));
	}

	[Fact]
	public void PlayLoadsA1()
	{
		Menu("Play");
		// Gives the level time to load before the checks.
		Program.Do("wait 0.1");
		Assert.Equal("A1", GameScript.gLevel);
		Assert.True(goodyScript.gGoodObj);
	}
}
