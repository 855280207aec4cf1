/*
 * Drives the main menu scene: Start picks a camera pose and entry path from StartGame flags and
 * may post the game version to an update server, and OnGUI draws whichever screen guiPhase and
 * _warnUser select. In guiPhase 1 the player picks a hero, which makes MenuSelectHero call
 * ShowInput; guiPhase 2 asks for a name; moveCameraMainMenu then sets guiPhase to 0, moves the
 * camera and brings in the Main panel. StartNewCareer and SetOldGame save all settings through
 * SavePrefs before loading a level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class MenuGUI : MonoBehaviour 
{
	public UIPanelManager mainMenu;
	public Texture2D bgInfo;
	public GUISkin hudSkin;
	public bool deleteKeys;
	
	/// <summary>
	/// 0 draws only the version label and any update dialog, 1 the hero prompt, 2 the name entry.
	/// </summary>
	private int 		guiPhase;
	private bool 		playerInfo;
	private Texture2D   playerImg;
	private float 		nativeHorizontalResolution = 1600.0f;
	private float 		nativeVerticalResolution = 1200.0f;
	/// <summary>
	/// Saved as the "Auto Update" preference; 0 makes Start run the update check, 1 skips it.
	/// </summary>
	private int 		autoUpdate;
	/// <summary>
	/// 1 shows the update dialog; MenuSelectHero ignores hero clicks until this is 2. Being static,
	/// the value outlives this component.
	/// </summary>
	[System.NonSerialized]
	public static int 	_warnUser;
	private string 		securityCode = "YOUR_SECURITY_CODE";
	private string 		urlVersion = "http://www.game-updates.example/thegoodlife/version.php";
	private Rect 		rect1;
	private Rect 		rect2;
	private Rect 		rect3;
		
	public void Start()
	{
		Resources.UnloadUnusedAssets();
		
		guiText.enabled = false;
		AudioListener.volume = 1;
		
		Ocean.renderReflection = true;
		Ocean.renderRefraction = true;
		Ocean.renderUnderwaterRefraction = true;
		
		Ocean.renderUnderwater = true;
		Ocean.renderWaterDepth = true;
		
		rect1 = new Rect(100, 140, 82, 82);
		rect2 = new Rect(290, 140, 82, 82);
		rect3 = new Rect(485, 140, 82, 82);
		
		Performance._guiOn = false;
		
		// This runs before "Auto Update" is read below, which then reads as 0, so the update check
		// runs.
		if(deleteKeys)
			PlayerPrefs.DeleteAll();
		
		if(StartGame._firstTime)
		{
			Debug.Log("@@ MENUGUI: First time ever");
			_warnUser = 2;
			guiPhase = 1;
			Camera.main.transform.position = new Vector3(-1425.0f, 4.0f, -1086.0f);
			Camera.main.transform.rotation = Quaternion.Euler(12.8f, 107.3f, 0.0f);
		}
		else if(StartGame._backFromGame == true)
		{
			// Returning from a game skips hero selection and brings the Main panel in after 0.3
			// seconds.
			Debug.Log("@@ MENUGUI: Back from game");
			_warnUser = 2;
			guiPhase = 0;
			Camera.main.transform.position = new Vector3(-1336.0f, 6.74f, -1060.0f);
			Camera.main.transform.rotation = Quaternion.Euler(0.0f, -141.0f, 0.0f);
			audio.Play();
			StartCoroutine(BringMenu());
		}
		else if(StartGame._firstTime == false)	
		{
			Debug.Log("@@ MENUGUI: Game start");
			Camera.main.transform.position = new Vector3(-1425.0f, 4.0f, -1086.0f);
			Camera.main.transform.rotation = Quaternion.Euler(12.8f, 107.3f, 0.0f);
			// A missing key reads as 0; guiPhase stays 0 until the reply or a dialog button sets
			// it.
			autoUpdate = PlayerPrefs.GetInt("Auto Update");
			
			if(autoUpdate == 0)
				CheckUpdates();
			else
			{
				_warnUser = 2;
				guiPhase = 1;
			}
		}
	}
	
	public void OnGUI()
	{		
		// Layout uses 1600 by 1200 coordinates scaled to the screen; on 800 by 600 the factor is
		// 0.5, so the version label at x 1440 lands at 720.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, 
				new Vector3(Screen.width / nativeHorizontalResolution, Screen.height / nativeVerticalResolution, 1));
							
		GUI.skin = hudSkin;		
		
		GUI.Label(new Rect(1440, 1150, 200, 40), StartGame._version, "fntWhiteCenter");
		
		if(_warnUser == 1)
		{
			GUILayout.BeginArea(new Rect(450, 375, 700, 300));
			GUI.Box(new Rect(0, 0, 700, 188), StartGame.str_update_title);
			
			GUI.Label(new Rect(0, 40, 700, 80), StartGame.str_update, "fntWhiteBoldCenter");
			
			if(GUI.Button(new Rect(100, 140, 82, 82), string.Empty, "bidAcceptButton"))
			{
				Application.OpenURL("http://www.game-updates.example/thegoodlife/updates.php");
				Application.Quit();
			}
			
			// This button sets autoUpdate to 0 so the next launch checks again; the third sets it
			// to 1 so later launches skip the check. Either value reaches PlayerPrefs only when
			// SavePrefs runs.
			if(GUI.Button(new Rect(290, 140, 82, 82), string.Empty, "bidSkipButton"))
			{
				_warnUser = 2;
				justContinue();
			}
			
			if(GUI.Button(new Rect(485, 140, 82, 82), string.Empty, "bidSkipButton"))
			{
				_warnUser = 2;
				savePrefsAndContinue();
			}
	
			// rect1 to rect3 match the three button rectangles, so pointing at a button shows its
			// caption.
			if(rect1.Contains(Event.current.mousePosition))
				GUI.Label(new Rect(125, 116, 350, 35), StartGame.str_update_Yes, "fntWhiteLeft");	
			
			if(rect2.Contains(Event.current.mousePosition))
				GUI.Label(new Rect(290, 116, 350, 35), StartGame.str_update_No, "fntWhiteLeft");
			
			if(rect3.Contains(Event.current.mousePosition))
				GUI.Label(new Rect(485, 116, 350, 35), StartGame.str_update_Skip, "fntWhiteLeft");
			
			GUILayout.EndArea();		
		}
		
		if(guiPhase == 0)
			return;
		
		if(guiPhase == 1)
		{
			GUI.Label(new Rect(500, 100, 600, 60), StartGame._strSelectHero, "fntWhiteBoldCenter");
			return;
		}
	
		if(guiPhase == 2)
		{
			GUI.DrawTexture(new Rect(556, 953, 487, 183), bgInfo);
			GUI.DrawTexture(new Rect(556, 879, 130, 130), playerImg);
			
			// The name goes to the TextField drawn below, and focusing it every pass sends typing
			// there.
			GUI.SetNextControlName("MyTextField");
			GUI.FocusControl("MyTextField");
		
			// On Return the field is not drawn for that event; a name of at least three characters
			// moves on, and playerInfo stops a second Return from restarting the camera move. The
			// field caps the name at 14 characters.
			if(Event.current.type == EventType.KeyDown && Event.current.keyCode == KeyCode.Return)
			{
				if(StartGame._playerName.Length > 2 && playerInfo == false)
				{
					playerInfo = true;
					
					moveCameraMainMenu();
				}
			}
			else
				StartGame._playerName = GUI.TextField(new Rect(740, 1036, 222, 60), StartGame._playerName, 14, "fntWhiteBoldLeft");
		}
	}
	
	public void ShowInput()
	{
		// The "none" default marks a player with no saved name: they get the chosen hero's
		// portrait and the name entry, while others go straight to the menu.
		if(PlayerPrefs.GetString("Player Name", "none") == "none")
		{
			if(StartGame._player_hero == 1)
				playerImg = Resources.Load("skippers/9") as Texture2D;
			else
				playerImg = Resources.Load("skippers/10") as Texture2D;
			
			guiPhase = 2;
			playerInfo = false;
		}
		else
			moveCameraMainMenu();
	}

	public void OpenLevel(string level)
	{
		audio.Stop();
		LevelLoadFade.FadeAndLoadLevel(level, Color.black, 0.8f);
	}
	
	public IEnumerator DeployOptions()
	{
		// Performance._guiOn stays false for one second after the Options panel is brought in.
		yield return new WaitForSeconds(1.0f);
		Performance._guiOn = true;
	}
	
	public void StartNewCareer()
	{
		SavePrefs();
		StartGame._new_game = true;
		mainMenu.Dismiss();
		OpenLevel("SplashIntro");
	}
	
	public IEnumerator SetOldGame()
	{
		string savedBoat = PlayerPrefs.GetString("Player Boat");
		
		// An empty saved boat means nothing to continue, so the no-save text shows for two seconds
		// instead of loading.
		if(savedBoat != string.Empty)
		{
			SavePrefs();
			StartGame._new_game = false;
			mainMenu.Dismiss();
			OpenLevel("_Mother_SCENE");
		}
		else
		{
			guiText.enabled = true;
			guiText.text = StartGame.str_NoGameSaved;
			yield return new WaitForSeconds(2.0f);
			guiText.enabled = false;
		}
	}
	
	public IEnumerator BringMenu()
	{
		yield return new WaitForSeconds(0.3f);
		audio.Play();
		mainMenu.BringIn("Main");
	}
	
	public void moveCameraMainMenu()
	{
		guiPhase = 0;
		
		// The coroutines run on MoveObject.use, moving and turning the camera over 4.5 seconds.
		Performance.cam_inner.GetComponent<DepthOfField>().enabled = false;	
		
		MoveObject.use.StartCoroutine(
			MoveObject.use.Translation(Camera.main.transform, new Vector3(-1425.0f, 4.0f, -1086.0f), 
			new Vector3(-1383.6f, 6.74f, -1119.6f), 4.5f, MoveType.Time));
		
		MoveObject.use.StartCoroutine(
			MoveObject.use.Rotation(Camera.main.transform, new Vector3(0, -107.3f, 13), 4.5f));
		
		Performance.cam_inner.camera.fieldOfView = 82;
		
		mainMenu.BringIn("Main");
		audio.Play();
	}
	
	public void StartOldGame()
	{
		StartCoroutine(SetOldGame());
	}
	
	public void ShowOptions()
	{
		mainMenu.BringIn("Options");
		StartCoroutine(DeployOptions());
	}
	
	public void HideOptions()
	{
		Performance._guiOn = false;
	}
	
	public void QuitGame()
	{
		// Quitting is skipped on the web player platforms.
		if(Application.platform != RuntimePlatform.OSXWebPlayer
			&& Application.platform != RuntimePlatform.WindowsWebPlayer)
			Application.Quit();
	}
	
	public void SavePrefs()
	{
		Debug.Log("@@ Saving Prefs...");
		StartGame._playerName = StartGame._playerName.Replace("\n", string.Empty);
		StartGame._playerName = StartGame._playerName.Replace("\r", string.Empty);

		PlayerPrefs.SetString("TGL Version", StartGame._version);
		PlayerPrefs.SetInt("Auto Update", autoUpdate);
		PlayerPrefs.SetString("Player Name", StartGame._playerName);
		PlayerPrefs.SetInt("Player Hero", StartGame._player_hero);
		
		PlayerPrefs.SetInt("Game Level", StartGame._game_level);		
		PlayerPrefs.SetInt("Game Style", StartGame._game_style);	
		
		// Booleans are stored as 1 or 0, since PlayerPrefs has no bool type.
		if(StartGame._game_shadows == true)
			PlayerPrefs.SetInt("Game Shadows", 1);
		else
			PlayerPrefs.SetInt("Game Shadows", 0);	
		
		if(StartGame._game_AA == true)
			PlayerPrefs.SetInt("Game AA", 1);
		else
			PlayerPrefs.SetInt("Game AA", 0);		
		
		if(StartGame._game_DOF == true)
			PlayerPrefs.SetInt("Game DOF", 1);
		else
			PlayerPrefs.SetInt("Game DOF", 0);
	}
	
	/// <summary>
	/// An exception while building the request falls back to the hero prompt; otherwise
	/// WaitForRequest handles the reply.
	/// </summary>
	public void CheckUpdates()	
	{
		try
		{
			WWWForm form = new WWWForm();
			form.AddField("version", StartGame._version);
			form.AddField("hash", securityCode);
		
			WWW www = new WWW(urlVersion, form);
			StartCoroutine(WaitForRequest(www));
		}
		catch(System.Exception)
		{
			Debug.Log("Could not connect to the server!");
			
			_warnUser = 2;
			guiPhase = 1;
		}
	}
	
	public IEnumerator WaitForRequest(WWW www)
	{
		// The request is checked once after a fixed 1.5 seconds; an unfinished one counts as a
		// failure, and every failure path goes on to the hero prompt.
		yield return new WaitForSeconds(1.5f);
		
		if(!www.isDone)
	    {
			Debug.Log("WWW Error: Not finihed");
			
			_warnUser = 2;
			guiPhase = 1;
			yield break;
		}
		
	    if (www.error == null)
	    {
			print("WWW Ok: " + www.text);
			
		   	// An empty answer names no newer version, so it counts as up to date.
		   	if (www.text == "up-to-date" || www.text == string.Empty)
		   	{ 
		      	Debug.Log("Game Version is up to date");
		      	
		      	_warnUser = 2;
				guiPhase = 1;
		   	}
			else
		   	{
		     	// Any other text opens the update dialog and leaves guiPhase unchanged until a
		     	// dialog button sets it to 1.
		     	Debug.Log("Game Version NOT up to date");
		     	
		     	_warnUser = 1;
		   	}
	   	}
		else 
		{
	    	Debug.Log("WWW Error: " + www.error);
	    	
	    	_warnUser = 2;
			guiPhase = 1;
    	}		
    }
	
	public void savePrefsAndContinue()
	{
		autoUpdate = 1;
		
		_warnUser = 2;
		guiPhase = 1;
	}
	
	public void justContinue()
	{
		autoUpdate = 0;
		_warnUser = 2;
		guiPhase = 1;
	}
}
