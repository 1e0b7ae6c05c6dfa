using UnityEngine;

public class GameOverScript : MonoBehaviour {
	public GUISkin gGuiSkin;
	public Texture gGameOverTex;
	/// <summary>
	/// Filled with the server reply as received, after "High Scores".
	/// </summary>
	public string pHighScores;	//string used to populate the scoreboard from www.melvatro.com
	public static int gScore;		//score from the form in a previous game
	public static string gFinalText;	//final recap 'story' shown on exit
	public string pName = "";	//player name used in submitting to www.melvatro.com/scoreboard.php
	
	private string[] pOptions;	//array of on screen buttons to click or screen-reader read out.
	private float pTime;		//used to glow the buttons and repond to the SPACEBAR
	private string pChoice;
	private string pLeftText;
	private string pRightText;
	private bool pKeyPress;
	private string pState;			//which of these or whatever you like...
	private WWW pDownload;			//data from melvatro.com 
	
	void Start() {
		if (PlayerPrefs.HasKey("ZogansLogName")) {
			pName = PlayerPrefs.GetString("ZogansLogName");
		}
		MainMenu();
		// This starts true so that a mouse button or Space still held from the previous scene
		// triggers nothing. It clears only once both are released.
		pKeyPress = true; //stop the spacebar from being used to click buttons straight away.
	}
	
	void Update() {
		float dt = Time.deltaTime;
		pTime += dt;
		// (int)pTime is the index of the glowing option, so each option glows for one second. With
		// 4 options, pTime runs 0 to 4, then resets.
		if ((int)pTime == pOptions.Length) {
			pTime = 0;
		}
		if (Input.GetKey(KeyCode.Mouse0) || Input.GetKey(KeyCode.Space)) {
			//allow activation now.
		} else {
			pKeyPress = false;
		}
		// pDownload exists only after SubmitScores sets "Waiting". The state test comes first, so
		// it is never read before then.
		if (pState == "Waiting" && pDownload.isDone && pState != "Done") {
			ShowScores();
		}
	}
	
	private void ExecuteChoice(string nChoice) { 
		if (!pKeyPress) {
			switch(nChoice) 	// Execute the correct action
			{
			case "Re-Play":
				Application.LoadLevel("Titles");
				break;
        	
			case "Back":
				MainMenu();
				break;
			
			case "About":
				AboutMenu();
				break;
			
			case "Submit":
				SubmitScores();
				break;
			
			case "More Games":
				Application.OpenURL("http://www.melvatro.com/");
				break; 
			}
			// with eyes-free support for "Space" (are you still there?) We need to
			pTime = 0;		//wait a bit before purposefully activating a button again.
		}
		// This is set after every call, so a held press runs one choice, not one per GUI event.
		pKeyPress = true;
	}
	
	void OnGUI() {
		GUI.skin = gGuiSkin;
		
		Rect leftRect = new Rect(Screen.width * 0.025f, Screen.height * 0.05f, Screen.width * 0.2f, Screen.height * 0.9f);
		GUI.Label(leftRect, pLeftText);
		Rect rightRect = new Rect(Screen.width * 0.775f, Screen.height * 0.05f, Screen.width * 0.2f, Screen.height * 0.9f);
		GUI.Label(rightRect, pRightText);
		
		Rect gameOverRect = new Rect(Screen.width * 0.2f, Screen.height * 0.05f, Screen.width * 0.6f, Screen.height * 0.66f);
		GUI.DrawTexture(gameOverRect,gGameOverTex);
		
		// Options stack upward from the screen bottom in 32 px rows. With 4 on a 600 px screen,
		// the first is at 472. The name field sits one row above.
		int buttonY = Screen.height - pOptions.Length * 32;
		int buttonWidth = Screen.width /5;
		
		if (pState == "NotSubmitting") {
			GUI.SetNextControlName("MyTextField");
			pName = GUI.TextField (new Rect(Screen.width/2 - buttonWidth/2, buttonY - 32, buttonWidth, 32), pName);
			// Focus is forced every GUI pass so typing always goes into the name field.
			GUI.FocusControl("MyTextField");
		}
		
		if (pState == "Done") {
			Rect scoresRect = new Rect(Screen.width * 0.25f, Screen.height * 0.5f, Screen.width * 0.5f, Screen.height * 0.4f);
			GUI.Label(scoresRect, pHighScores);
		}
		
		if (pOptions.Length > 0) {
			for (int i=0;i<pOptions.Length;i++) {
				Rect buttonRect = new Rect(Screen.width /2 - buttonWidth/2, buttonY, buttonWidth, 32);
				if (GUI.Button(buttonRect, pOptions[i])) {	//button support for pointey people
					ExecuteChoice(pOptions[i]);
				}
				if ((int)pTime == i) {				//glow for accessibility
					GUI.Label(buttonRect, pOptions[i], "ActiveButton");
				}
				buttonY += 32;
			}
			Rect screenRect = new Rect(0, 0, Screen.width, Screen.height);  //screen reader support for single switch user
			// A click anywhere or holding Space runs the glowing option. The check after it covers
			// pTime exceeding a menu that just shrank.
			if (GUI.Button(screenRect, "", "nothing") || Input.GetKey(KeyCode.Space)) {	//if noButton and accessibility software there.
				if (pOptions.Length > (int)pTime) {
					ExecuteChoice(pOptions[(int)pTime]);
				}
			}
		}
	}
	
	private void MainMenu() {
		
		pState = "NotSubmitting";
		pLeftText = gFinalText;
		pRightText =  "Our brave ground crew scored " + goodyScript.gScore + " points on his mission.\n\n";
		pRightText += " Would you like to submit your score and see if it is worthy of mention in melvatro's hall of fame?";
		pOptions = new string[] {"Re-Play", "Submit", "About", "More Games"};
	}
	
	void SubmitScores() {
		PlayerPrefs.SetString("ZogansLogName", pName);
		string gameName = "zoganslog";	//short game name from www.melvatro.com
		WWWForm form = new WWWForm();
		form.AddField("game", gameName);
		form.AddField("nickname", pName);
		if (goodyScript.gScore != goodyScript.gOldScore * 7.21287f) {
			goodyScript.gScore = Mathf.RoundToInt(goodyScript.gOldScore * 7.21287f);
		}
		form.AddField("score", goodyScript.gScore);
		// The name is URL-escaped and null becomes empty before it goes into the query.
		pDownload = new WWW("http://www.melvatro.com/scoreboard.php?game=" + gameName + "&nickname=" + WWW.EscapeURL(pName ?? "") + "&score=" + goodyScript.gScore);
		pState = "Waiting";
		pOptions = new string[] {"Re-Play"}; //disallow another submission without restart
	}
	
	void AboutMenu() {
		pState = "About";
		pLeftText =  "We have tried to make this usable entirely with only one button.\n";
		pLeftText += "This hopefully makes it an 'accessible' or 'switch' game, useable by many people that conventional games by-pass.\n\n";
		pLeftText += "However, the focus has been on creating a something that fast, challenging, and fun for all.\n\n";
		pLeftText += "A melvatro game (www.melvatro.com).\n\n";
		pRightText =  "A spinner simulation based on Zogan's Historical Conquest of A1.\n\n";
		pRightText += "Dedicated to Fire Tiger, and all heros striving for a better galaxy.\n\n";
		pRightText += "May the Zafni of Plethin be with you.\n\n";
		pOptions = new string[] { "Back" };
	}
	
	void ShowScores() {
		Debug.Log("" + pDownload.data);
		pHighScores = "High Scores\n\n" + pDownload.data;
		pState = "Done";
	}
}
