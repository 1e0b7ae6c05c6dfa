/*
 * Drives the game over screen through the text player. Die starts a game from the titles with
 * LevelTests.Play, zeroes the static scores, adds points and kills the ship; each test then reads
 * what OnGUI drew into Player.gScreen or acts through Program.Do. The submit test sends the game's
 * HTTP request to an in-process Scoreboard.
 */
using System;
using System.Threading;
using UnityEngine;
using Xunit;

// the game over screen, the ship's gGameOver, and the score sent to the scoreboard stand-in
public class GameOverTests
{
	static goodyScript Die(params int[] nScores)
	{
		goodyScript g = LevelTests.Play();
		// Scores are static and outlive a test, so they are reset before any points are added.
		goodyScript.gScore = 0;
		goodyScript.gOldScore = 0;
		foreach (int n in nScores)
		{
			g.AddScore(n);
		}
		g.Die();
		Program.Do("wait 0.1");
		return g;
	}

	[Fact]
	public void ShowsTheStoryTheScoreAndTheOptionsLitInTurn()
	{
		Die(20, 20, 100);
		// 20 + 20 + 100 gives 140. The lit option is drawn twice: once as a button and once as an
		// ActiveButton label, which GUI.Label wraps in "> <".
		foreach (string s in new[] { "Mission Failiure!", "Our brave ground crew scored 140 points", "(game over ", "[Re-Play]\n> Re-Play <\n[Submit]\n[About]\n[More Games]" })
		{
			Assert.Contains(s, Player.gScreen);
		}
		Program.Do("wait 2");
		Program.Do("hold 0.1");
		Assert.Contains("We have tried to make this usable entirely with only one button.", Player.gScreen);
	}

	[Fact]
	public void AboutGoesBackMoreGamesOpensMelvatroAndReplayGoesToTheTitles()
	{
		Die();
		Program.Do("click About");
		Assert.Contains("A melvatro game (www.melvatro.com).", Player.gScreen);
		Program.Do("wait 0.1");
		Program.Do("click Back");
		Assert.Contains("[More Games]", Player.gScreen);
		Program.Do("wait 0.1");
		Program.Do("click More Games");
		// Application.OpenURL only logs the URL, so the last console line shows where the click
		// went.
		Assert.Equal("OpenURL http://www.melvatro.com/", Player.gConsole[Player.gConsole.Count - 1]);
		Program.Do("wait 0.1");
		Program.Do("click Re-Play");
		Program.Do("wait 0.1");
		Assert.Contains("Captain's Log: 7316", Player.gScreen);
	}

	[Fact]
	public void SubmitSavesTheNameSendsTheScoreAndShowsTheHighScores()
	{
		// Port 0 lets the listener choose a free port, and http_proxy points the game's request at
		// it.
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + Scoreboard.Start(0));
		foreach (string nName in new[] { "Zogan", "" })
		{
			Die(nName == "" ? new[] { 20 } : new[] { 20, 20, 100 });
			// On the second pass, the field shows the nickname saved by the first pass.
			Assert.Contains(nName == "" ? "[Zogan_]" : "[_]", Player.gScreen);
			Program.Do("type " + nName);
			Program.Do("click Submit");
			for (int i = 0; i < 500 && !Player.gScreen.Contains("High Scores"); i++)
			{
				Thread.Sleep(10);
				Program.Do("wait 0.02");
			}
			Assert.Equal(nName, PlayerPrefs.GetString("ZogansLogName"));
			Assert.DoesNotContain("[Submit]", Player.gScreen);
		}
		// The board is sorted highest first, and the empty nickname leaves a leading space before
		// 20.
		Assert.Contains("High Scores\n\nZogan 140\n 20\n", Player.gScreen);
	}
}
