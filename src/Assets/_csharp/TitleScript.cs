/*
 * Runs a title screen whose menu is whatever strings are in pOptions. MainMenu, InstructionsMenu,
 * SetupMenu, SpinMenu and ResMenu each replace that array and the two side texts. OnGUI draws the
 * texts, the title image and one button per option on every GUI pass. ExecuteChoice turns a chosen
 * string into an action, usually a setting change followed by a return to the main menu. A timer
 * advanced in LateUpdate highlights each option in turn, and a click anywhere or Space picks the
 * highlighted one, with pKeyPress making sure one press makes at most one choice.
 */
using UnityEngine;

public class TitleScript : MonoBehaviour {
	
	public GUISkin				gGuiSkin;
	public Texture				gTitleTex;
	
	/// <summary>
	/// Labels of the current menu; every menu method and the Quality case replace the whole array.
	/// </summary>
	private string[] 			pOptions;
	/// <summary>
	/// Seconds since the highlight last wrapped; its integer part is the index of the highlighted
	/// option.
	/// </summary>
	private float				pTime;
	private string				pChoice;
	private string				pLeftText;
	private string				pRightText;
	/// <summary>
	/// True from a choice until the mouse button and Space are both seen released, which blocks
	/// further choices.
	/// </summary>
	private bool				pKeyPress;
	
	void Start (){
		// OnGUI reads pOptions.Length, so a menu must be set here before the first GUI pass.
		MainMenu();
		pKeyPress = true;
		
		//check to see if we're on the server if the host is not us, navigate away.
		string absUrl = Application.absoluteURL;
		string CheckStr = "melvatro.com";
		
		// Leaves for another page unless the page URL contains CheckStr, but never while running
		// in the Windows editor.
		if (!ContainsString(absUrl,CheckStr) && Application.platform != RuntimePlatform.WindowsEditor){
			Application.OpenURL("http://www.melvatro.com/games.php");
		}

	}
	
	void LateUpdate () {
		float time = Time.deltaTime;
		
		themenu(time);
	}
	

	
	void themenu (float nFrame)
	{
		pTime += nFrame;
		// With four options, pTime runs 0 to 3.x and resets when its integer part reaches 4.
		if ((int)pTime == pOptions.Length) /* scroll back to the beginning */
			pTime = 0.0f;
		
		// Only a frame with neither input held clears pKeyPress, re-arming ExecuteChoice.
		if (Input.GetKey(KeyCode.Mouse0) || Input.GetKey(KeyCode.Space))
		{
			
		}
		else
			pKeyPress = false;
		
	}
	
	void OnGUI (){
		GUI.skin = gGuiSkin;
		
		Rect theUI_Left_Rect;
		theUI_Left_Rect = new Rect (Screen.width*0.025f, Screen.height*0.05f, Screen.width*0.2f,Screen.height*0.9f);
		GUI.Label(theUI_Left_Rect, pLeftText);
		
		Rect theUI_Right_Rect;
		theUI_Right_Rect = new Rect (Screen.width*0.775f, Screen.height*0.05f, Screen.width*0.2f,Screen.height*0.9f);
		GUI.Label(theUI_Right_Rect, pRightText);
		
		Rect theTitleRect;
		theTitleRect = new Rect (Screen.width*0.2f, Screen.height*0.05f, Screen.width*0.6f,Screen.height*0.66f);
		GUI.DrawTexture(theTitleRect, gTitleTex);
		
		// Stacks 32-pixel buttons so the last one ends at the bottom edge: with a height of 600
		// and four options, their tops are 472, 504, 536 and 568.
		int start_y = Screen.height - pOptions.Length*32;
		int button_width = Screen.width/5;
		
		/* draw the high-lighted menu */
		for (int i=0; i<pOptions.Length; i++)
		{
			Rect theButtonRect;
			theButtonRect = new Rect (Screen.width/2-button_width/2,start_y,button_width,32);
			if (GUI.Button (theButtonRect,pOptions[i]) ){
				ExecuteChoice(pOptions[i]);
			}			
			// Overlays the highlighted option with the ActiveButton style on top of its button.
			if ((int)pTime == i)
			{
				GUI.Label (theButtonRect ,pOptions[i], "ActiveButton");
			}
			
			start_y+=32;
		}
		Rect theBg_MouseKey;
		theBg_MouseKey = new Rect (0, 0,Screen.width,Screen.height);
		// A transparent full-screen button, so a click anywhere, or Space held, picks the
		// highlighted option.
		if (GUI.Button (theBg_MouseKey, "", "nothing") || Input.GetKey(KeyCode.Space))
		{
			ExecuteChoice(pOptions[(int)pTime]);
		}
	}
						
	void ExecuteChoice (string nChoice){
		// Strings with no case do nothing here but still reset pTime.
		if (!pKeyPress){				// wait for the key or mouse to be released before continuing
			switch (nChoice) {
				case "Play":
				    GameScript.gLevel = "A1";
					Application.LoadLevel(GameScript.gLevel);
					break;
				case "Instructions":
					InstructionsMenu();
					break;
				case "Setup":
					SetupMenu();
					break;
				case "Quality":
					// Keeps the Setup texts and only swaps in the quality names plus Back.
					pOptions = new string[]{"Fantastic","Beautiful","Good","Simple","Fast","Fastest","Back"};
					break;
				case "Spin Speed":
					SpinMenu();
					break;
				case "Dizzy":
					goodyScript.gSpinSetting = 2.0f;
					MainMenu();
					break;
				case "Default":
					goodyScript.gSpinSetting = 1.0f;
					MainMenu();
					break;
				case "Medium":
					goodyScript.gSpinSetting = 0.7f;
					MainMenu();
					break;
				case "Slower":
					goodyScript.gSpinSetting = 0.5f;
					MainMenu();
					break;
				case "Resolution":
					ResMenu();
					break;
				case "Fantastic":
					QualitySettings.currentLevel = QualityLevel.Fantastic;
					MainMenu();
					break;
				case "Beautiful":
					QualitySettings.currentLevel = QualityLevel.Beautiful;
					MainMenu();
					break;
				case "Good":
					QualitySettings.currentLevel = QualityLevel.Good;
					MainMenu();
					break;
				case "Simple":
					QualitySettings.currentLevel = QualityLevel.Simple;
					MainMenu();
					break;
				case "Fast":
					QualitySettings.currentLevel = QualityLevel.Fast;
					MainMenu();
					break;
				case "Fastest":
					QualitySettings.currentLevel = QualityLevel.Fastest;
					MainMenu();
					break;
				case "640x480":
					Screen.SetResolution(640,480,true);
					MainMenu();
					break;
				case "800x600":
					Screen.SetResolution(800,600,true);
					MainMenu();
					break;
				case "1024x768":
					Screen.SetResolution(1024,768,true);
					MainMenu();
					break;
				case "1200x720":
					Screen.SetResolution(1200,720,true);
					MainMenu();
					break;
				case "1440x900":
					Screen.SetResolution(1440,900,true);
					MainMenu();
					break;
				case "Back":
					MainMenu();
					break;
				case "More games":
					Application.OpenURL("http://www.melvatro.com/");
					break;
			}
			// The new menu may be shorter, so the highlight starts again at its first option.
			pTime = 0.0f;
		}
		// Set even when the choice was ignored, so holding the input keeps blocking choices.
		pKeyPress = true;
	}
	
	void InstructionsMenu (){
		
		pLeftText = "Rescue the Survivors before activating the thumpers\n\n";
		pLeftText += "Collect enemy salvage for energy.\n\n"; 
		pLeftText += "Energy stations convert energy to either Ammo(blue) or Shields(red).\n\n";
		pLeftText += "Approach thumpers to activate them.\n\n";
		pLeftText += "The local wildlife isn't friendly... shoot on sight.\n\n";
		pLeftText += "Avoid Lava, it burns!\n\n";
				
		pRightText = "Space or mouse to use the menu.\n\n";
		pRightText += "Space or mouse to Control your 'Spinner'.\n\n";
		pRightText += "Hold to thrust, Tap to shoot, and release to spin.\n\n";
		
		pOptions = new string[]{"Back"};
	}
	
	void SetupMenu (){
		
		pLeftText = "Resolution and Quality affect how the game looks and plays.\n\n";
		pLeftText += "The Higher the Quality and the Resolution the slower the game plays.\n\n"; 
		pRightText = "If you are playing this on Internet Explorer, do not change the resolution.\n\n";
		pRightText += "If you do not want to change the settings, choose 'Back'.";
		
		pOptions = new string[]{"Spin Speed","Resolution","Quality","Back"};
	}
	
	void SpinMenu (){
		
		pLeftText = "Puking?\n\n";
		pLeftText = "You can adjust the spin velocity of your spinner here.\n\n";
		pRightText = "If you do not want to change the settings, choose 'Back'.";
		pOptions = new string[]{"Dizzy","Default","Medium","Slower","Back"};
	}
	
	void MainMenu (){
		pLeftText = "Captain's Log: 7316\n\n";
		pLeftText += "The planet we currently call A1"+
			" has all the Irridium that we could ever need.\n\n";
		pLeftText += "However, I am worried about my crew:\n\n";
		pLeftText += "Our navigation systems are down, and I sense that we are being watched. ";
		pLeftText += "At least I trust my men, and their ships.\n";
		pLeftText += "Those Spinners are the most robust ships in the Galaxy.\n\n"; 
		pLeftText += "I just hope we can grab that ore, and leave fast.\n\n";
		pLeftText += "Captain Zogan.";
		
		pRightText = "Space or mouse to use the menu.\n\n";
		pRightText += "Space or mouse to Control your 'Spinner'.\n\n";
		pRightText += "Hold to thrust, Tap to shoot, and release to spin.\n\n";
		
		pOptions = new string[]{"Play","Instructions","Setup","More games"};
	}


	void ResMenu (){
		
		pLeftText = "Choose a resolution for your screen.\n\n";
		pLeftText += "Your screen may blink for a second but this does not harm your computer.\n\n"; 
		
		pRightText = "Choosing a lower resolution will greatly improve the speed of the game.\n\n";
		pRightText += "NOT FOR INTERNET EXPLORER USERS!\n\n";
		
		Resolution[] resolutions = Screen.resolutions;
		string[] options={"640x480","800x600","1024x768","1200x720","1440x900","Back"};
		
		// Holds indexes into options in the order they first appear in Screen.resolutions; j
		// counts them.
		int[] indexarray =  new int[options.Length];
		int j = 0;
		for (int i = 0; i < resolutions.Length; i++)
		{
			string compare = ""+resolutions[i].width+"x"+resolutions[i].height;
			for (int k = 0; k < options.Length; k++)
			{
				// IndexOf checks only the first j entries, so a size listed more than once is
				// added once.
				if (compare == options[k] && System.Array.IndexOf(indexarray, k, 0, j) < 0)
				{
				    indexarray[j] = k;
					j++;	
				}
			}
		}
		
		
		// One extra slot for Back. If Screen.resolutions lists 800x600 then 640x480, the menu is
		// 800x600, 640x480, Back. If none match, it is only Back.
		pOptions = new string[j+1];
		
		for (int i = 0; i < j; i++)
		{
			pOptions[i] = options[indexarray[i]];
		}
		
		pOptions[pOptions.Length-1] = "Back";
	}
	
	/* 			returns true if it is found  
	*			just like String.Contains()
	*  
	* 				ContainsString(String,"hello")
	*
	*/
	public static bool ContainsString(string nString, string nKey)
	{
		bool found = false;
		int counter = 0;
		// counter is how many key characters in a row have matched so far. On a mismatch it
		// restarts at 1 if the current character equals the key's first character, else at 0.
		// Returns true as soon as counter reaches the key length.
		for (int i = 0; i < nString.Length; i++)
		{
			if ((nKey[counter]==nString[i])) 
			{
				counter++;
				if (counter == nKey.Length)
				{
					found = true;
					break;
				}
			}
			else if ((nKey[0]==nString[i]))
			{
				counter = 1;
			}
			else
			{
				counter = 0;
			}
		}
		return found;
	}
}
