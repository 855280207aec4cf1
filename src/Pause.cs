/*
 * Pauses and resumes gameplay, draws a resolution-scaled pause menu with confirmation dialogs and
 * a controls screen, and runs the shutdown sequences that either return to the menu scene or quit
 * the application. LateUpdate toggles pause from the "Pause Game" button. OnGUI picks a panel from
 * private flags and starts the BackToMenu or QuitGame coroutine. Both coroutines set
 * Time.timeScale back to 1 first, because WaitForSeconds counts scaled time and would never finish
 * at timeScale 0. The static flags _IsGamePaused and _UnloadTerrains are public so other code can
 * read them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[Serializable]
public class Pause : MonoBehaviour {
	/// <summary>
	/// Set by PauseGame and cleared by UnPauseGame, OnEnable and the end of both exit coroutines;
	/// OnGUI draws nothing while it is false.
	/// </summary>
	[NonSerialized]
	public static bool _IsGamePaused;

	/// <summary>
	/// Only ever set true by BackToMenu, after the four area collections are unloaded, and reset to
	/// false in OnEnable.
	/// </summary>
	[NonSerialized]
	public static bool _UnloadTerrains;

	public Texture2D AreYouSure    = null;
	public Texture2D GameControls  = null;

	public GUISkin hudSkin = null;
	
	/// <summary>
	/// Resets the pause state and dialog flags so a re-enabled component starts unpaused with no
	/// dialog open.
	/// </summary>
	public virtual void  OnEnable (){
		_IsGamePaused = false;
		_UnloadTerrains = false;
		are_sure_exit = false;
		are_sure_menu = false;
		help_screen = false;
		fail_game = false;
		enableGUI = false;
	}
	
	public virtual void LateUpdate (){
		if ( Input.GetButtonDown("Pause Game") ){
			// not during buy boat cutscene:
			if (Simulation._mode_buyBoat)
				return;
			// not during preview:
			if (Simulation._mode_preview)
				return;
			// not during tutorial:
			if (Simulation._tutorial.active)
				return;
			if (!_IsGamePaused)
				PauseGame();
			else {
				// While the controls screen is open, the button only closes it, so a second press
				// is needed to resume play.
				if (help_screen)
					help_screen = false;
				else
					UnPauseGame ();
			}
		}
	}

	/// <summary>
	/// Forced exit: are_sure_menu makes BackToMenu store only PlayTime instead of calling
	/// SavePrefs, and fail_game makes OnGUI show only the status label and BackToMenu take the
	/// terminate branch with no score post.
	/// </summary>
	public virtual void terminateGame () {
		are_sure_menu = true;
		fail_game = true;
		PauseGame();
		StartCoroutine( BackToMenu() );
	}

	private GoogleAnalytics analytics;
	private bool are_sure_exit;

	private bool are_sure_menu;
	private bool help_screen;
	private bool enableGUI;
	private String gui_text;
	private bool fail_game;
	
	/// <summary>
	/// Set as soon as a menu choice is made; OnGUI then returns before drawing buttons, so a choice
	/// cannot be clicked twice. PauseGame and UnPauseGame clear it.
	/// </summary>
	private bool selected;

	
	/// <summary>
	/// All GUI rectangles are laid out in this 1024x768 space; for example, on a 2048x1536 screen
	/// the matrix scales by 2, so x 362 draws at 724.
	/// </summary>
	private float nativeHorizontalResolution = 1024f;
	private float nativeVerticalResolution = 768f;
	
	public virtual void OnGUI () {
		if (_IsGamePaused)
		{
			// Initialise GUI with appropriate scaling for our resolution
			GUI.skin = hudSkin;
			GUI.matrix = Matrix4x4.TRS( Vector3.zero, Quaternion.identity, new Vector3( Screen.width/nativeHorizontalResolution, Screen.height/nativeVerticalResolution, 1f ));

			if ( enableGUI && !fail_game )
				GUI.Label( new Rect(362, 214, 300, 50), gui_text, "fntWhiteCenter" );
			
			if (fail_game)
				GUI.Label( new Rect(262, 214, 500, 30), gui_text, "fntWhiteBoldCenter" );
			else {
				if (selected)
					return;
			
				if ( StartGame._backFromGame ) 
					return;

				if ( are_sure_exit ) {
					GUILayout.BeginArea( new Rect(270, 294, 487, 245) );
					GUI.DrawTexture( new Rect( 0, 0, 487, 183 ), AreYouSure);
					GUI.Label( new Rect(100, 16, 250, 35), StartGame.str_exiting, "fntWhiteBoldCenter");
					GUI.Label( new Rect(50, 75, 360, 60), StartGame.str_areYouSure, "fntWhiteCenter");
					if( GUI.Button( new Rect(110, 140, 82, 82), String.Empty, "bidAcceptButton" ) ){
						selected = true;
						StartCoroutine( QuitGame() );
					}
					if( GUI.Button( new Rect(270,140,82,82), String.Empty,"bidSkipButton" )){
						selected = true;
						are_sure_exit = false;
						UnPauseGame ();
					}
					GUILayout.EndArea();
				} else if ( are_sure_menu ) {
					GUILayout.BeginArea( new Rect(270, 294, 487, 245) );
					GUI.DrawTexture( new Rect( 0, 0, 487, 183 ), AreYouSure);
					GUI.Label( new Rect(100, 16, 250, 35), StartGame.str_backToMenu, "fntWhiteBoldCenter");
					GUI.Label( new Rect(50, 75, 360, 60), StartGame.str_areYouSure, "fntWhiteCenter");
					if( GUI.Button( new Rect(110, 140, 82, 82), String.Empty, "bidAcceptButton" ) ){
						selected = true;
						StartCoroutine( BackToMenu() );
					}
					if( GUI.Button( new Rect(270,140,82,82), String.Empty,"bidSkipButton" )){
						selected = true;
						are_sure_menu = false;
						UnPauseGame ();
					}
					GUILayout.EndArea();
				} else if ( help_screen ) {
					GUILayout.BeginArea( new Rect(112, 94, 800, 579) );
					if (GUI.Button (new Rect(0, 0, 800, 579), String.Empty))
						help_screen = false;
					GUI.DrawTexture( new Rect( 0, 0, 800, 579 ), GameControls);
					GUI.Label( new Rect(250, 16, 250, 35), StartGame.str_ControlsHelp, "fntWhiteBoldCenter");

					GUILayout.EndArea();
				} else {
					GUILayout.BeginArea(new Rect(362, 284, 300, 200));

					if( GUI.Button(new Rect(0,0,300,30), StartGame.str_Continue, "btn_Quit" )){
						selected = true;
						UnPauseGame ();
					}
					if( GUI.Button(new Rect(0,40,300,30), StartGame.str_ControlsHelp, "btn_Quit" ))
						help_screen = true;
					// are_sure_menu is set first. If notAllow() returns true, the method returns
					// and the next frame shows the confirmation dialog. Otherwise the flag is
					// cleared and BackToMenu starts directly, taking its SavePrefs path.
					if( GUI.Button(new Rect(0,80,300,30), StartGame.str_backToMenu, "btn_Quit" )){
						are_sure_menu = true;
						if ( Simulation.Functions_inst.notAllow() ) {
							GUILayout.EndArea();
							return;
						}
						selected = true;
						are_sure_menu = false;
						StartCoroutine( BackToMenu() );
					}
					if( GUI.Button(new Rect(0,120,300,30), StartGame.str_exiting, "btn_Quit" )){
						are_sure_exit = true;
						if ( Simulation.Functions_inst.notAllow() ) {
							GUILayout.EndArea();
							return;
						}
						selected = true;
						are_sure_exit = false;
						StartCoroutine( QuitGame() );	
					}
						
						
					GUILayout.EndArea();
				}
			}
		}
	}
	
	/// <summary>
	/// The steps run in this order: stop controls and the boat, add play time, save, post the score
	/// or show the terminate message, fade, unload the areas, raise _UnloadTerrains, unload the
	/// boat bundle, then load the menu scene.
	/// </summary>
	public virtual IEnumerator BackToMenu () {
		Time.timeScale = 1;
		Simulation.Functions_inst.setControlAllOff();
		enableGUI = true;
		gui_text = StartGame.str_please_wait;
		
		Simulation._target_speed = 0;
		Simulation._current_speed = 0;
		// Zeroes only the z rotation of the throttle handle, keeping x and y.
		var throttleAngles = new Vector3(Simulation._throttleHandle.transform.localEulerAngles.x, Simulation._throttleHandle.transform.localEulerAngles.y, 0);
		Simulation._throttleHandle.transform.localEulerAngles = throttleAngles;
		ThrottleHandler.steerIndicator=0;
		
		// Time since the level loaded is added to the running total; for example, 120 s played
		// onto a stored 300 gives 420.
		var playseconds = Time.timeSinceLevelLoad;
		Simulation._play_time += playseconds ;
		Debug.Log (Time.timeSinceLevelLoad + " secs | Total: " + Simulation._play_time);
		
		if (!are_sure_menu) {
		
			gui_text = StartGame.str_savingPreferences;
			Simulation.Functions_inst.SavePrefs ();
			
			yield return new WaitForSeconds( 1.5f );
		} else
			PlayerPrefs.SetFloat ("PlayTime", Simulation._play_time);
		
		if (fail_game) {
			gui_text = StartGame.str_terminateGame;
			yield return new WaitForSeconds( 3 );
			
			Simulation.Fader_inst.FadeInStart();
			yield return new WaitForSeconds( 1 );
			
		} else {
			gui_text = StartGame.str_savingHighScore;
			Simulation.HighScore_inst.postScore ("Y");
			
			yield return new WaitForSeconds( 2 );
			
			Simulation.Fader_inst.StartCoroutine( Simulation.Fader_inst.FadeInSlowly() );
			yield return new WaitForSeconds( 1.5f );
		}
		
		Simulation._missionAreas.Unload(true);
		Simulation._pirateAreas.Unload(true);
		Simulation._serviceAreas.Unload(true);
		Simulation._npcAreas.Unload(true);
		
		// The fields are nulled after unloading, so later code finds no area collections.
		Simulation._missionAreas = null;
		Simulation._pirateAreas = null;
		Simulation._serviceAreas = null;
		Simulation._npcAreas = null;

		Simulation._mode_dive = false;
		_UnloadTerrains = true;
		// This wait runs after _UnloadTerrains is raised and before the boat bundle is unloaded
		// and the scene changes.
		yield return new WaitForSeconds( 1.5f );	
		
		Simulation._zonesLoading = 0;
		// UnLoad level objects
		Simulation._currentBoatBundle.Unload(true);
		Simulation._currentBoatBundle = null;
		
		_IsGamePaused = false;
		StartGame._backFromGame = true;
		enableGUI = false;
		OpenLevel("_Menu_SCENE");
	}

	/// <summary>
	/// Follows the same save logic as BackToMenu but posts the score with "N", unloads nothing, and
	/// ends with Application.Quit.
	/// </summary>
	public virtual IEnumerator QuitGame () {
		Time.timeScale = 1;
		Simulation.Functions_inst.setControlAllOff();
		enableGUI = true;
		gui_text = StartGame.str_please_wait;
		
		var playseconds = Time.timeSinceLevelLoad;
		Simulation._play_time += playseconds ;
		Debug.Log (Time.timeSinceLevelLoad + " secs | Total: " + Simulation._play_time);
		
		if (!are_sure_exit) {
			gui_text = StartGame.str_savingPreferences;
			Simulation.Functions_inst.SavePrefs ();
			yield return new WaitForSeconds( 1.5f );
		} else
			PlayerPrefs.SetFloat ("PlayTime", Simulation._play_time);
		
		gui_text = StartGame.str_savingHighScore;
		Simulation.HighScore_inst.postScore ("N");

		yield return new WaitForSeconds( 2 );
			
		_IsGamePaused = false;
		StartGame._backFromGame = true;
		enableGUI = false;
		Application.Quit();
	}

	
	/// <summary>
	/// Blur is enabled only when the shader level exceeds 20; for example, 30 enables it and 20
	/// does not. Audio is muted and paused, and timeScale 0 freezes scaled-time updates.
	/// </summary>
	public virtual void PauseGame () {
		_IsGamePaused = true;
		selected = false;
		
		var graphicsLevel = SystemInfo.graphicsShaderLevel;
		
		if ( graphicsLevel > 20 )
			Simulation._camera.GetComponent<BlurEffect>().enabled = true;
		
		AudioListener.volume = 0;
		AudioListener.pause = true;
		Time.timeScale = 0;
		
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Blur is disabled without the shader-level check, and volume and timeScale are restored to 1.
	/// </summary>
	public virtual void UnPauseGame () {
		_IsGamePaused = false;
		selected = false;
		
		Simulation._camera.GetComponent<BlurEffect>().enabled = false;

		AudioListener.volume = 1;
		AudioListener.pause = false;
		Time.timeScale = 1;
	}

	/// <summary>
	/// Fades to black over 0.8 before loading the named level.
	/// </summary>
	public virtual void OpenLevel (string level) {
		LevelLoadFade.FadeAndLoadLevel(level,Color.black,0.8f);
	}
}
