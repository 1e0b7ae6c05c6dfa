// The start: plays the game as the Unity player would, with commands from standard input, one a line:
// wait S, hold S (Space held), click TEXT (the mouse on a button; alone: on empty screen), type TEXT (into the text field).
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	static int pLogged;
	static string pShown = "";
	static float pShownAt = -1;
	static System.Diagnostics.Stopwatch pClock;	// paces the frames in real time when playing from the console

	public static void Main()
	{
		Start();
		pClock = System.Diagnostics.Stopwatch.StartNew();
		string nLine;
		while ((nLine = Console.ReadLine()) != null)
		{
			Do(nLine);
		}
	}

	public static void Start()
	{
		Levels.Register();
		Player.LoadLevel("Titles");
	}

	public static void Do(string nLine)
	{
		// The line splits at the first space only, so "click More Games" gives "More Games". An
		// empty line falls to the default.
		string[] nWords = nLine.Trim().Split(' ', 2);
		string nArg = nWords.Length > 1 ? nWords[1] : "";
		switch (nWords[0])
		{
			case "wait":
			case "hold":
				Input.gSpace = nWords[0] == "hold";
				// Frames = seconds / Time.deltaTime, rounded. At 0.02 s a frame, "wait 0.1" runs
				// 5, and anything under half a frame runs none.
				for (int i = (int)Math.Round(float.Parse(nArg, CultureInfo.InvariantCulture) / Time.deltaTime); i > 0; i--)
				{
					Frame();
				}
				Input.gSpace = false;
				break;
			case "click":
				GUI.gClick = nArg;
				// One frame runs with the mouse down, then it is let up, so each click is one
				// press.
				Input.gMouse = true;
				Frame();
				Input.gMouse = false;
				break;
			case "type":
				GUI.gTyped = nArg;
				break;
			default:
				Console.WriteLine("? wait S, hold S, click TEXT, type TEXT");
				break;
		}
		Show(true);
	}

	static void Frame()
	{
		Player.Frame();
		// pClock stays null when tests call Start and Do directly, so frames then run without
		// waiting.
		while (pClock != null && pClock.Elapsed.TotalSeconds < Time.time)
		{
			System.Threading.Thread.Sleep(1);
		}
		Show(false);
	}

	// the console's new lines, then the screen when it has changed, at most once a game second unless nNow
	static void Show(bool nNow)
	{
		for (; pLogged < Player.gConsole.Count; pLogged++)
		{
			Console.WriteLine("console: " + Player.gConsole[pLogged]);
		}
		if (!nNow && Time.time - pShownAt < 1) return;
		string nScreen = string.Format(CultureInfo.InvariantCulture, "== {0:0.00} s, {1}x{2}, {3} ==\n", Time.time, Screen.width, Screen.height, QualitySettings.currentLevel);
		if (goodyScript.gGoodObj)
		{
			Transform nShip = goodyScript.gGoodObj.transform;
			nScreen += string.Format(CultureInfo.InvariantCulture, "view: ship at {0} heading {1:0}{2}\n", nShip.position, nShip.rotation.eulerAngles.y, goodyScript.gGoody.gColEffect.enabled ? ", noise" : "");
			foreach (BaddyScript nBaddy in Player.Find<BaddyScript>())
			{
				Vector3 nOffset = nBaddy.transform.position - nShip.position;
				if (nOffset.magnitude < 40) nScreen += string.Format(CultureInfo.InvariantCulture, "view: {0} {1:0} away, heading {2:0}\n", nBaddy.gameObject.name, nOffset.magnitude, (Math.Atan2(nOffset.x, nOffset.z) * 180 / Math.PI + 360) % 360);
			}
		}
		nScreen += Player.gScreen;
		// Comparing without the time line keeps a ticking clock alone from reprinting the screen.
		string nShown = nScreen.Substring(nScreen.IndexOf('\n'));	// all but the time
		if (nShown != pShown)
		{
			Console.WriteLine(nScreen);
			pShown = nShown;
			pShownAt = Time.time;
		}
	}
}
