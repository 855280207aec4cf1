/*
 * Runs a timed rope-docking mission against a randomly chosen dock object. OnEnable resets the
 * counters and starts a camera preview of the dock. Update first checks the failure conditions.
 * Once CruisePath reports the ship near, it advances the tutorial popups, toggles an aim view on
 * right click and throws a rope on left click. ThrowRope raycasts from the camera: a hit on a
 * "cruiseDock" tag runs attachedRope (reward, success overlay, cleanup), and anything else runs
 * missedRope, which counts toward five attempts. The ropeThrowing flag blocks overlapping throws,
 * and Wrap_Up ends the mission by hiding the docks and radar.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Mission1 : MonoBehaviour {

	public GUISkin hudSkin;
	
	public GameObject[] dockPrefab;
	public Texture2D 	crosshair;
	
	public Texture2D 	successTex;
	public AudioClip 	stampSound;
	public AudioClip 	throwSound;
	public AudioClip 	shipHorn;
	public AudioClip 	splashSound;
	
	private GameObject dock_item;
	private bool ropeThrowing;
	private bool finished = false;
	
	private GameObject sailFRONT;
	
	public GameObject _ropePrefab;
	
	private int attemptsTotal;	
	private int attemptsCount;
	private string attemptsStr;
	
	private string pointsStr;
	private int tut_phase = 0;
	
	private float hitDistance;
	
	private bool success;
	
	private float alpha;
	
	private int lbl_x;
	private int lbl_y;
	private int tex_x;
	private int tex_y;
	private float cross_x;
	private float cross_y;
	
	public AudioClip missionSuccessMusic;
	
	private float scrolly;
	
	public void Start(){
		// Caches HUD positions once, centred on the screen size at start; for example, a 1920-wide
		// screen gives lbl_x = 960 - 130 = 830.
		lbl_x = Screen.width/2 - 130;
		lbl_y = Screen.height-100;
		tex_x = Screen.width/2 - 192;
		tex_y = Screen.height/2 - 100;
		cross_x = Screen.width/2 - 25;
		cross_y = Screen.height/2 - 24;
	}
	
	public void OnEnable(){
		
		// Does nothing until Simulation has a mission instance, so none of the state below is
		// reset in that case.
		if(Simulation._mission1 == null)
			return;
		
		Simulation._mode_cruise = false;
	
		tut_phase = 0;
		ropeThrowing = false;
		success = false;
		
		attemptsTotal = 5;
		attemptsCount = 0;			

		Simulation._b_radar = 1;

		Simulation._ding_snd.GetComponent<AudioSource>().Play();
		
		finished = false;
		pointsStr = string.Empty;
		
		scrolly = 0;
		
		// sailFRONT is only assigned for sailboats, and every later use is guarded by the same
		// boat-type check.
		if(Simulation._boat_type==Simulation.BoatType.SAILBOAT)sailFRONT = Simulation._boat.transform.Find("FrontSail").gameObject;
		
		StartCoroutine(showCameraPreview());
	}
	
	public void OnGUI(){
		
		GUI.skin = hudSkin;
		
		GUI.Label(new Rect(lbl_x,lbl_y,260,70),attemptsStr, "fntDigitCenter20");
		
		// The crosshair appears only while in aim mode.
		if(Simulation._mode_cruise)GUI.DrawTexture (new Rect(cross_x,cross_y,50,47), crosshair);
		
		if(success){
			// alpha comes from FadeOnGUIAlpha, and scrolly moves the points label upward as the
			// overlay fades.
			GUI.color = new Color(1,1,1,alpha);
			GUI.DrawTexture(new Rect(tex_x,tex_y,388,198),successTex);
			
			GUI.Label(new Rect(tex_x,tex_y-scrolly,360,200),pointsStr, "fnt_whoa");
		}
		
	}
	
	public void Update() {
		// Checked each frame before anything else, so any failure ends the mission even in the
		// middle of a throw.
		if(Simulation._player_time_remaining < 1){
			missionFailed(0);
			Wrap_Up();
		}else if(Simulation._mode_docking){
			missionFailed(3);
			Wrap_Up();
		}else if(Simulation._player_damage >= 0){
			missionFailed(0);
			Wrap_Up();
		}else {       
				bool cruiseNear = CruisePath._cruiseNear;
				
				// Tutorial prompts and input are ignored until CruisePath reports the ship near.
				if(!(cruiseNear)){
					return;
				}
				
				if(tut_phase==0){
				  tut_phase = 1;
				  Simulation.PopUp_inst.StartCoroutine_Auto(Simulation.PopUp_inst.Show_Immediate(StartGame.str_shipNear));
				}
				// The dock counts as near only when its material colour is exactly red.
				bool dockNear = dock_item.renderer.material.color == Color.red;
				
				if(dockNear && tut_phase==1){
					
					tut_phase = 2;
					Simulation.PopUp_inst.StartCoroutine_Auto(Simulation.PopUp_inst.Show_Immediate(StartGame.str_dockNear));
					Simulation.Functions_inst.Message_Help_Always (StartGame.str_tutorial_AlwaysC);
				}

		
				// Right click enters aim mode only while not in it and not finished; every other
				// case drops back to the normal view through disableStuff.
				if(Input.GetMouseButtonUp(1)){
						if(!Simulation._mode_cruise){
							if(!finished){
								
								Simulation._mode_cruise = true;
								
								if(Simulation._mode_menu){
									Simulation.KeyPress_inst.hideMenu();
								}
								
								Simulation._camera.collider.isTrigger = true;
								
								if(Simulation._boat_type==Simulation.BoatType.SAILBOAT)sailFRONT.active = false;
								Cameras.SelectCamera(6);
								
							}else disableStuff();
							
						}else disableStuff();
				}
		
				
				// Left clicks count as throws only in aim mode.
				if(!Simulation._mode_cruise)
					return;
				
				
				// Throw rope
				if(Input.GetMouseButtonUp(0)){
					// A left click landing on a HUD button does not also throw a rope.
					if(HUD_indicators.button_pressed){
						return;
					}
					
					if(ropeThrowing){
						return;
					}
					
					ThrowRope();
					
					// The count is raised after ThrowRope returns, but missedRope checks it only
					// after several yields, so the fifth miss sees 5 == 5 and fails the mission.
					attemptsCount++;
					
					attemptsStr = attemptsCount.ToString()+"/"+attemptsTotal.ToString();
					
				}
				
		}
	}
	
	public void ThrowRope() {
		// Inverting the MyBoat layer bit lets the ray hit everything except the player's own boat.
		var layerMask = 1 << LayerMask.NameToLayer("MyBoat");
			layerMask = ~layerMask;
		
		ropeThrowing = true;
		
		var hit = new RaycastHit();
		
			// The ray runs 80 units along the camera's forward axis, so a dock farther away counts
			// as a miss.
			if(Physics.Raycast(Simulation._camera.transform.position,(Simulation._camera.transform.forward),out hit,80,layerMask)){
			
				Debug.Log("@@"+Time.time+ " HIT: "+hit.transform.name);
				if(hit.transform.tag == "cruiseDock"){
					
					// Kept so attachedRope can decide on the distance bonus.
					hitDistance = hit.distance;
					
					Simulation._missionItems = 0;
					
					StartCoroutine(attachedRope());
					
					Simulation._target_speed = 0;
					Simulation._current_speed = 0;
					// Setting finished stops right click from re-entering aim mode.
					finished = true;
					Simulation.Functions_inst.updateCompletedMissions(true);
					
					/* random value between 5 and 12 */
					int reputation = Random.Range(5,13);
					Simulation.Functions_inst.StartCoroutine_Auto(Simulation.Functions_inst.playerReputation(reputation));
					
					disableStuff();
				} else StartCoroutine(missedRope());
				
				
			}else StartCoroutine(missedRope());
	}
	
	public IEnumerator attachedRope() {
		GameObject _rope = (GameObject)Instantiate(_ropePrefab, dock_item.transform.position, Quaternion.identity);

		// Waits one frame after Instantiate before wiring the rope's end points.
		yield return null;

		
		var rope_script = _rope.GetComponent<Rope2>();
		
		rope_script.PointA = dock_item;
		rope_script.PointB = Simulation._boat;
		rope_script.RebuildRope();
		
		AudioSource.PlayClipAtPoint(throwSound, Simulation._camera.transform.position);
		
		// Throws from over 20 units away earn a 100-coin bonus; a 25-unit hit adds 100 to the
		// parsed money string, while a 15-unit hit leaves pointsStr empty, so the overlay shows no
		// number.
		if(hitDistance > 20){
			pointsStr = "100"+StartGame.moneySymbol;
			
			Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.setMoney(int.Parse(Simulation._player_money)+100));
		}
		
			
		// Order: a 2.5 s pause, then the stamp overlay, then a 3 s fade that this coroutine waits
		// on before the success music and popups.
		yield return new WaitForSeconds(2.5f);
		
		
		success = true;
		AudioSource.PlayClipAtPoint(stampSound, Simulation._camera.transform.position);
		
		yield return StartCoroutine(FadeOnGUIAlpha(3, Fade.Out));
		
		/* show message and play success music */
		Simulation.Functions_inst.PlayAudioClip(missionSuccessMusic, Vector3.zero, 0.3f);
		Simulation.PopUp_inst.StartCoroutine_Auto(Simulation.PopUp_inst.Show_Immediate(StartGame.str_docked));
		Simulation.Messages_inst.AddMessage(StartGame.str_undock_advice);
		
		ropeThrowing = false;
		
		yield return new WaitForSeconds(7);
		
		
		// Seven seconds after docking, every object tagged ropeLink is torn down before the dock
		// is hidden and the mission wrapped up.
		GameObject[] ropes = GameObject.FindGameObjectsWithTag("ropeLink");
		for (var i = 0;i < ropes.Length; i ++){
			rope_script = ropes[i].GetComponent<Rope2>();
			
			rope_script.DestroyRope();
			
			Destroy(ropes[i]);
		}
		

		Destroy(GetComponent<LineRenderer>());
		dock_item.active = false;
		Wrap_Up();

	}
	
	
	public IEnumerator missedRope() {
		
		GameObject ropeEnd = new GameObject("ropeEnd");
		// The loose rope end starts 15 units in front of the camera and falls under gravity.
		ropeEnd.transform.position = Simulation._camera.transform.TransformPoint(Vector3.forward*15);
		ropeEnd.AddComponent("Rigidbody");
		GameObject _rope = (GameObject)Instantiate(_ropePrefab, ropeEnd.transform.position, Quaternion.identity);

		yield return null;

		
		var rope_script = _rope.GetComponent<Rope2>();
		
		rope_script.PointA = ropeEnd;
		rope_script.PointB = Simulation._boat;
		rope_script.RebuildRope();
		
		ropeEnd.rigidbody.useGravity=true;
		
		AudioSource.PlayClipAtPoint(throwSound, Simulation._camera.transform.position);
		
		// Polls each frame until the end drops below height zero, then plays the splash there.
		while(ropeEnd.transform.position.y > 0){
			
			yield return null;
		}
		
		AudioSource.PlayClipAtPoint(splashSound, _rope.transform.position);
		
		
		
		_rope.GetComponent<Rope2>().DestroyRope();
		Destroy (_rope);
		Destroy (ropeEnd);
		
		
		yield return null;
		
		
		// Clearing the flag only after cleanup keeps another throw from starting while this rope
		// still exists.
		ropeThrowing = false;
			
		if(attemptsCount == attemptsTotal){
			missionFailed(2);
			Wrap_Up();
		}
	}
	
	
	
	public IEnumerator showCameraPreview() {
		int oldcam;
		// The int overload of Random.Range excludes the maximum, so i is a valid index into
		// dockPrefab.
		int i = Random.Range(0,dockPrefab.Length);
		
		dock_item = dockPrefab[i];
		dock_item.active = true;
		
		Simulation._mode_preview = true;
		
		Simulation._camera_inner.depth = 0f;
		
		oldcam = Simulation._cameraIndex;
		
		Cameras.SelectCamera(8);
		
		Simulation._camera.GetComponent<CameraPreview>().StartCoroutine_Auto(Simulation._camera.GetComponent<CameraPreview>().showCruiseShip(
		i,dock_item));
		
		
		yield return new WaitForSeconds(2);
		// Only the stored index is restored here; no camera is reselected.
		Simulation._cameraIndex = oldcam;
		
		Simulation.PopUp_inst.StartCoroutine_Auto(Simulation.PopUp_inst.Show_Immediate(StartGame.str_MissionObjective1));
		
		
		yield return new WaitForSeconds(2);
		AudioSource.PlayClipAtPoint(shipHorn,Simulation._camera.transform.position);
		
		
	}
	
	
	/// <summary>
	/// type 0 (time or damage) and 3 (docking mode) only mark the mission as not completed; type 2
	/// (out of attempts) also costs reputation and shows a popup. Other values only show the help
	/// message.
	/// </summary>
	public void missionFailed(int type) {
		
		Simulation.Functions_inst.Message_Help("g", StartGame.str_tutorial_G);
		
		if(type == 0){
			Simulation.Functions_inst.updateCompletedMissions(false);
			
		}else if(type == 2){
			Simulation.Functions_inst.updateCompletedMissions(false);
			
			/* random value between -18 and -13 */
			int reputation = Random.Range(-18,-12);
			Simulation.Functions_inst.StartCoroutine_Auto(Simulation.Functions_inst.playerReputation(reputation));
			
			Simulation.PopUp_inst.StartCoroutine_Auto(Simulation.PopUp_inst.Show_Immediate(StartGame.str_nomoreAttempts));
			
		}else if(type == 3){
			Simulation.Functions_inst.updateCompletedMissions(false);
		}
		
	}
	
	
	
	public void Wrap_Up() {
		
		// Hides every dock, not just the chosen one.
		for (var i = 0; i < dockPrefab.Length; i ++){
			dockPrefab[i].active = false;
		}
		
		Simulation._b_radar = 0;
		Simulation._radar.active = false;

		disableStuff();
		
		Simulation.Functions_inst.disableMissionObject();
		
	}
	
	
	public void disableStuff() {
		Simulation._mode_cruise = false;
		Simulation._mode_preview = false;
		
		// Returns to camera 3 and undoes the aim-mode collider and sail changes.
		Cameras.SelectCamera(3);
		Simulation._camera.collider.isTrigger = false;
		if(Simulation._boat_type==Simulation.BoatType.SAILBOAT)sailFRONT.active = true;
		
	}
	
	public IEnumerator FadeOnGUIAlpha(float timer, Fade fadeType) {
		// For a fade out alpha runs from 0.5 to 0, because the Lerp result is halved.
		float start = (fadeType == Fade.In) ? 0 : 1.0f;
		float end = (fadeType == Fade.In) ? 1.0f : 0;
		float i = 0.0f;
		// With timer 3, step is 1/3, so i reaches 1 after about 3 seconds; scrolly then grows by
		// about 390.
		float step = 1.0f / timer;
		
		while (i < 1.0f) {
			i += step * Time.deltaTime;
			alpha = Mathf.Lerp(start, end, i) * 0.5f;
			
			scrolly = scrolly + 130 * Time.deltaTime;
			yield return null;
		}
		
		
		// Resets the overlay state so a later success starts from the top.
		success = false;
		scrolly = 0;
		pointsStr = string.Empty;
	}
}
