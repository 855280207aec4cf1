/*
 * Runs a rescue mission in which survivors are scattered ahead of the camera, then a tilted
 * sinking boat with smoke is placed, and the player throws liferings at the survivors. OnEnable
 * resets state and starts SpawnSurvivors, which retries random spots until they are clear and then
 * turns on rescue mode. Update acts only in rescue mode: it ends the mission on timeout, docking
 * or damage, switches the rescue camera with the right mouse button, runs a force meter while the
 * left button is held, and throws on release. ThrowLifeRing scores hits against
 * survivorsInstantiated and completes the mission when none remain. Wrap_Up destroys spawned
 * objects and restores the cameras.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Mission2 : MonoBehaviour {
	
	public GUISkin hudSkin;
	public Transform[] survivorPrefab;
	public GameObject lifering;
	
	public Texture2D crosshair;
	public Texture2D[] forceGuiTextures;
	public Texture2D successTex;
	
	public AudioClip stampSound;
	public AudioClip throwSound;
	public AudioClip splashSound;	
	/// <summary>
	/// Force added per meter step on top of a base of 200 when a ring is thrown.
	/// </summary>
	public int liferingForce=100;
	/// <summary>
	/// A ring that settles closer than this to a survivor rescues them.
	/// </summary>
	public int rescueDistance=6;
	public AudioClip missionSuccessMusic;
	
	public GameObject sinkinBoat;
	public GameObject smoke;
	
	private int throwForce;
	/// <summary>
	/// Radius of the downward sphere casts that test whether a spawn spot is already occupied.
	/// </summary>
	private float spawnRay = 2.0f;
	private GameObject sailFRONT;
	private string liferingsStr;
	/// <summary>
	/// Holds the spawned survivors with the smoke object appended last, so everything can be
	/// destroyed on wrap-up.
	/// </summary>
	private List< GameObject > survivorsInstantiated;
	
	/// <summary>
	/// Set by CreateSurvivor and CreateSinkinBoat when a spot is blocked; read by SpawnSurvivors to
	/// decide whether to retry.
	/// </summary>
	private bool test_collided;
	private bool rescueMode;
	private bool throwing;
	/// <summary>
	/// Counts down at 10 per second, so the force meter advances one step about every 0.1 seconds
	/// while the button is held.
	/// </summary>
	private float timeleft=1.0f;
	private Vector3 sinkinPosition;
	private string pointsStr;
	/// <summary>
	/// Current force meter step; it selects the meter texture and sets both the throw force and the
	/// points awarded.
	/// </summary>
	private int myTexturesCount;
	
	private bool forceGui;
	private Texture2D forceGuiTexture;
	private bool success;
	private float alpha;
	
	private int tex_x;
	private int tex_y;
	private int cross_x;
	private int cross_y;
	private float scrolly;
	
	
	/// <summary>
	/// GUI rectangles are laid out for 1024x768 and scaled to the real screen by the matrix in
	/// OnGUI.
	/// </summary>
	private float nativeHorizontalResolution = 1024.0f;
	private float nativeVerticalResolution = 768.0f;
	
	
	public void OnEnable () {
		if(Simulation._mission2 == null) return;
		
		if(Simulation._boat_type == Simulation.BoatType.SAILBOAT)
			sailFRONT = Simulation._boat.transform.Find("FrontSail").gameObject;	
		
		rescueMode = false;
		Simulation._mode_rescue = false;
		throwing =false;
		throwForce = 0;
		success = false;
		liferingsStr = Simulation._liferings.ToString();
		scrolly = 0;
		pointsStr = string.Empty;
		myTexturesCount = 0;
		// forceGuiTextures needs at least one element or this indexing throws.
		forceGuiTexture = forceGuiTextures[myTexturesCount];		
		survivorsInstantiated = new List< GameObject >();
		StartCoroutine(SpawnSurvivors());
	}
	
	public void OnGUI(){
		
		// Scales every GUI rectangle, e.g. on a 2048x1536 screen both factors are 2, so the meter
		// at x 650 is drawn at x 1300.
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity,new Vector3((1.0f*Screen.width)/nativeHorizontalResolution, (1.0f*Screen.height)/nativeVerticalResolution, 1)); 			
	    GUI.skin = hudSkin;
		
		if(forceGui){					
			GUI.Label(new Rect(675, 733,50,30), liferingsStr, "fntDigitCenter20");
			GUI.DrawTexture(new Rect(650, 728, 200, 30), forceGuiTexture);									
			GUI.DrawTexture(new Rect(488,360,48,47), crosshair);
		}
		
		if(success){
			// Alpha comes from FadeOnGUIAlpha, which fades the success panel while the points
			// label scrolls upward by scrolly.
			GUI.color = new Color(1,1,1,alpha);
			GUI.DrawTexture(new Rect(320, 284, 388, 198), successTex);
			GUI.Label(new Rect(330, 284-scrolly, 360, 200), pointsStr, "fnt_whoa");
		}
	}
	
	// COROUTINES /////////////////////
	//
	
	public IEnumerator SpawnSurvivors () {
		// Counts only survivors that were actually placed; a blocked spot is retried without
		// counting.
		int spawnedItems = 0;
		while(spawnedItems < Simulation._missionItems){
			if(Simulation._mode_docking){
				break;
			}
			
			CreateSurvivor();
			yield return new WaitForSeconds(0.2f);
			
			if(test_collided)
				continue;
			else
				spawnedItems++;
		}

		if(Simulation._mode_docking){
			Wrap_Up();	
			yield break;
		}
		
		// Forces at least one pass of the loop; CreateSinkinBoat clears the flag once the boat has
		// been placed.
		test_collided = true;
		while(test_collided){
			if(Simulation._mode_docking){
				Wrap_Up();
				yield break;
			}
			
			CreateSinkinBoat();
			yield return new WaitForSeconds(0.2f);			
		}
		
		
		string txt = string.Format(StartGame.str_MissionObjective2,Simulation._missionItems);
		if(Simulation._liferings == 0)
			txt+="\n"+ StartGame.str_needLiferings;
		
		Simulation.PopUp_inst.StartCoroutine(Simulation.PopUp_inst.Show_Immediate(txt) );
		StartCoroutine(showCameraPreview());
		
		CreateSmoke();		
		
		//USA RADAR
		Simulation._b_radar = 1;
		Simulation._ding_snd.GetComponent<AudioSource>().Play();
		rescueMode = true;
		
		
		
		yield return new WaitForSeconds(7);
		Simulation.Functions_inst.Message_Help_Always(StartGame.str_tutorial_AlwaysB);
	}
	
	
	public void CreateSurvivor(){
		test_collided = false;
		// The integer Random.Range excludes its upper bound, so any prefab index can be chosen.
		int rand = Random.Range(0,survivorPrefab.Length);
		int poz_x =Random.Range(-180,180);
		
		Transform _survivorPrefab;
		
		// Picks a point 120 to 199 units ahead of the camera, shifts it sideways by -180 to 179
		// and lifts it to y 200, so the 204-unit cast reaches down to y -4.
		Vector3 pos   =  Simulation._camera.transform.TransformPoint(Vector3.forward * Random.Range(120, 200));
		pos.x +=poz_x;
		pos.y=200;		
		
		var hit = new RaycastHit();
        Physics.SphereCast(pos, spawnRay,-Vector3.up, out hit,204);
		
		if(hit.transform != null){
			test_collided = true;
		}else{
			// A clear spot puts the survivor at water level.
			pos.y = 0;
			_survivorPrefab = Instantiate(survivorPrefab[rand], pos, Quaternion.identity) as Transform;
			_survivorPrefab.gameObject.tag = "MissionItem";
			survivorsInstantiated.Add(_survivorPrefab.gameObject);		
		}		
	}
	
	public void CreateSinkinBoat(){
		GameObject _boat = null;
		int poz_x =Random.Range(-200,200);
		sinkinPosition   =  Simulation._camera.transform.TransformPoint(Vector3.forward * Random.Range(200, 250));
		sinkinPosition.x +=poz_x;
		sinkinPosition.y=200;
		
		var hit = new RaycastHit();
        Physics.SphereCast(sinkinPosition, spawnRay,-Vector3.up, out hit,204);
		
		if(hit.transform != null){
			test_collided = true;
		}else{	
			test_collided = false;
			sinkinPosition.y = 0;
			// Placed 2 units below the water; with bobbing off and the rigidbody removed, the boat
			// stays fixed at the -45 degree roll set below.
			_boat = Instantiate(sinkinBoat, new Vector3(sinkinPosition.x,-2,sinkinPosition.z), Quaternion.identity) as GameObject;
			_boat.GetComponent<AudioSource>().Stop();
			_boat.GetComponentInChildren<ParticleEmitter>().emit = false;
			
			var _children = _boat.transform.GetComponentsInChildren<Transform>();
			for(int  i=0; i<_children.Length; i++)
				_children[i].gameObject.layer = LayerMask.NameToLayer("Default");
			
			_boat.GetComponent<BobbingBoat>().enabled = false;
			Destroy(_boat.rigidbody);
			
			int angle = -45;
			Vector3 _angle = _boat.transform.localEulerAngles;
			_angle.z = angle;
			_boat.transform.localEulerAngles = _angle;
		}
		
		
	}
	
	public void CreateSmoke(){
		// Added last to survivorsInstantiated, which is why ThrowLifeRing leaves the final entry
		// out of its survivor count.
		GameObject smokePrefab = Instantiate(smoke, sinkinPosition, Quaternion.identity) as GameObject;		
		survivorsInstantiated.Add(smokePrefab);
	}
	
	public void Update(){
		if(!rescueMode)
			return;
		
		// The checks run in order, and the first match fails the mission and calls Wrap_Up, which
		// disables the mission object.
		if(Simulation._player_time_remaining < 1){
			missionFailed(0);
			Wrap_Up();
		}else if(Simulation._mode_docking){
			missionFailed(3);
			Wrap_Up();
		}else if(Simulation._player_damage >= 0){
			missionFailed(0);
			Wrap_Up();
		}else{			
		
		if(Input.GetMouseButtonUp(1)){
			if(!Simulation._mode_rescue){
				Simulation._mode_rescue = true;
				if(Simulation._mode_menu)
					Simulation.KeyPress_inst.hideMenu();
				forceGui = true;
				Simulation._camera_inner.depth = 0;
				Simulation._camera.collider.isTrigger = true;
				if(Simulation._boat_type == Simulation.BoatType.SAILBOAT)
					sailFRONT.SetActive(false);				
				Cameras.SelectCamera( (int)Cameras.Names.RESCUE );
			}else{
				disableStuff();
			}
		}		
		
		if(!Simulation._mode_rescue)
			return;
		
		if(throwing)
			return;

		// Reset every frame; the real force is computed only on release.
		throwForce = 0;
		
		if(Input.GetMouseButton(0)){		
			
			if(Simulation._liferings == 0){
				//Launch error message
				liferingsStr = Simulation._liferings.ToString();
				missionFailed(2);
				Wrap_Up();
				return;
			}
			
			// With four meter textures the index steps 0, 1, 2, 3 and then wraps back to 0.
			timeleft -= 10*Time.deltaTime;
			if(timeleft <= 0){
				
				if(myTexturesCount < forceGuiTextures.Length-1 ){
					myTexturesCount++;
				}else{
					myTexturesCount=0;
					throwForce=0;
				}
				
				forceGuiTexture = forceGuiTextures[myTexturesCount];
				timeleft =1;
			}
		}
		if(Input.GetMouseButtonUp(0)){
			
			// A release over a HUD button does not throw.
			if(HUD_indicators.button_pressed == true)
				return;	
			
			if(!throwing){
				throwing=true;
				
				// Example: at meter step 3 with liferingForce 100 the force is 200 + 300 = 500.
				throwForce = 200+myTexturesCount*liferingForce;
				StartCoroutine(ThrowLifeRing());
				Simulation._liferings--;
				liferingsStr = Simulation._liferings.ToString();
			}else{
				forceGuiTexture = forceGuiTextures[myTexturesCount];
				myTexturesCount=0;
				throwForce=0;
			}
				
			
		}
		
	
		
		
		}//END OF missionFailed if //3
		
		
	}
	
	public IEnumerator ThrowLifeRing(){
		
		// The player's boat collider becomes a trigger during the flight so the ring passes
		// through it.
		Simulation._boat.collider.isTrigger = true;
		GameObject liferingPrefab = Instantiate(lifering,Camera.main.transform.position,Camera.main.transform.rotation) as GameObject;
		liferingPrefab.rigidbody.isKinematic = false;
		liferingPrefab.rigidbody.useGravity = true;	
		liferingPrefab.GetComponent<Boyancy>().enabled = false;
		liferingPrefab.rigidbody.AddForce(Camera.main.transform.forward*throwForce);
		AudioSource.PlayClipAtPoint(throwSound, Simulation._camera.transform.position);
		// Waits one frame at a time until the ring drops below the water plane at y 0.
		while(liferingPrefab.transform.position.y > 0)
			yield return null;
			
		Simulation._boat.collider.isTrigger = false;
		liferingPrefab.rigidbody.useGravity = false;
		liferingPrefab.GetComponent<Boyancy>().enabled = true;		
		AudioSource.PlayClipAtPoint(splashSound, liferingPrefab.transform.position);
		
		// Points are captured before the meter resets, e.g. step 3 gives 60.
		int pointsAwarded = myTexturesCount*20;
		
		myTexturesCount=0;
		forceGuiTexture = forceGuiTextures[myTexturesCount];		
		throwing =false;
		
		//HOLD FOR A SECOND OR 2 TO SEE IF LIFERING IS VISIBLE AND COULD BE RESCUE, IF NOT THEN HIDE IT AND EXIT FUNCTION
		yield return new WaitForSeconds(3.0f);		
		
		// Leaves out the last entry, the smoke object added by CreateSmoke.
		int survivorsRemaining = survivorsInstantiated.Count-1;
		for(int i=0; i<survivorsRemaining; i++){
			if(survivorsInstantiated[i] == null){ continue;}
			
			if(Vector3.Distance(survivorsInstantiated[i].transform.position, liferingPrefab.transform.position) < rescueDistance  ){
				success=true;
				AudioSource.PlayClipAtPoint(stampSound, Simulation._camera.transform.position);
				pointsStr = pointsAwarded.ToString() + StartGame.moneySymbol;
				//Add points
				Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.setMoney(int.Parse(Simulation._player_money)+pointsAwarded));
				Destroy(survivorsInstantiated[i]);
				// RemoveAt shifts the later entries down; the break below ends the scan, so no
				// index is skipped.
				survivorsInstantiated.RemoveAt(i);
				Destroy(liferingPrefab.gameObject);
				Simulation._missionItems--;
				survivorsRemaining--;
								
				// The remaining-survivor message waits for the 3-second success fade to finish.
				yield return StartCoroutine(FadeOnGUIAlpha(3.0f, Fade.Out));
				if(survivorsRemaining != 0){
					if(survivorsRemaining == 1)
						Simulation.Messages_inst.AddMessage(StartGame.str_remainingOneSurvivor);
					else
						Simulation.Messages_inst.AddMessage(string.Format(StartGame.str_remainingSurvivors, survivorsRemaining));
				}
				break;
			}				
		}
		
		if(!success)
			Destroy(liferingPrefab.gameObject);
		
		// Reaching zero counts as a completed mission with a random reputation gain of 5 to 12.
		if(survivorsRemaining == 0){
			Simulation.Functions_inst.PlayAudioClip(missionSuccessMusic, Vector3.zero, 0.3f);
			Simulation.Functions_inst.updateCompletedMissions(true);
			int rep = Random.Range(5,13);
			Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.playerReputation(rep));
			Simulation.Messages_inst.AddMessage(StartGame.str_allSurvivors);
			Wrap_Up();
		}
	}
	
	public IEnumerator showCameraPreview () {		
		// Uses the x and y of a random point on a radius-15 sphere as a horizontal offset, so the
		// preview camera sits up to 15 units from the boat at height 5.
		Vector3 XZ = Random.onUnitSphere * 15;
		Vector3 cameraAt = new Vector3(XZ.x,5,XZ.y)+sinkinPosition;
		
		Simulation._mode_preview = true;
		Simulation._camera_inner.depth =0;
		int camIndex = Simulation._cameraIndex;
		Cameras.SelectCamera( (int)Cameras.Names.MISSION2_PREVIEW );
		Simulation._camera.GetComponent<CameraPreview>().StartCoroutine( Simulation._camera.GetComponent<CameraPreview>().showSinkinBoat(cameraAt, sinkinPosition) );
		yield return new WaitForSeconds(2);
		// Restores the camera index that was saved before the preview camera was selected.
		Simulation._cameraIndex = camIndex;
	}
	
	
	/// <summary>
	/// Type 0 is a timeout or damage, 2 means no liferings left, which also costs 12 to 17
	/// reputation, and 3 means docking.
	/// </summary>
	public void missionFailed (int type) {
		Simulation.Functions_inst.Message_Help("f", StartGame.str_tutorial_F);
		if(type == 0)
			Simulation.Functions_inst.updateCompletedMissions(false);		
		else if(type == 2){
			Simulation.Functions_inst.updateCompletedMissions(false);
			int rep = Random.Range(-18,-12);
			Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.playerReputation(rep));			
			Simulation.PopUp_inst.StartCoroutine(Simulation.PopUp_inst.Show_Immediate(StartGame.str_nomoreLiferings));
		}else if(type == 3){
			Simulation.Functions_inst.updateCompletedMissions(false);
		}
	}
	
	public void Wrap_Up () {
		for(int i=0; i<survivorsInstantiated.Count; i++){
			if(survivorsInstantiated[i] == null){ continue;}
			Destroy(survivorsInstantiated[i]);
		}
        
        GameObject[] lifering_clones = GameObject.FindGameObjectsWithTag("Lifering");
        foreach (GameObject lifeRing in lifering_clones)
            Destroy(lifeRing);		
		
		//CLOSE RADAR
		Simulation._b_radar = 0;
		Simulation._radar.SetActive(false);
		
		disableStuff();
		Simulation._camera_inner.depth = -1;
		Simulation._camera.collider.isTrigger = false;
		Simulation.Functions_inst.disableMissionObject();		
	}
	
	
	/// <summary>
	/// Shared by the right-button toggle and Wrap_Up; it returns to the inside camera and shows the
	/// front sail again.
	/// </summary>
	public void disableStuff(){
		Simulation._mode_rescue = false;
		Simulation._mode_preview = false;
		forceGui= false;
		Cameras.SelectCamera( (int)Cameras.Names.INSIDE );
		if(Simulation._boat_type == Simulation.BoatType.SAILBOAT)
			sailFRONT.SetActive(true);
		Simulation._camera_inner.depth = -1;
		Simulation._camera.collider.isTrigger = false;
	}
	
	
	//FADE GUI TEXTURE	
	public IEnumerator FadeOnGUIAlpha (float timer, Fade fadeType ) {
		
		// For Fade.Out, alpha goes from 0.5 to 0 because the lerp result is halved.
		float start = fadeType == Fade.In ? 0.0f : 1.0f;
		float end = fadeType == Fade.In ? 1.0f : 0.0f;
		float i = 0.0f;
		// With a timer of 3 the loop runs for about 3 seconds and scrolls the label about 390
		// units.
		float step = 1.0f/timer;
		
		while(i < 1){			
			i += step*Time.deltaTime;
			alpha = Mathf.Lerp(start,end,i)*0.5f;
			scrolly = scrolly + 130*Time.deltaTime;
			yield return null;
		}
		
		success = false ;
		scrolly = 0;
		pointsStr = string.Empty;
	}
}
