/*
 * Runs a storm mission. On enable it places its trigger at a random point near the mission
 * collider, spawns a tornado there and shows a short camera preview of it. When the boat enters
 * the trigger, storm mode raises drag and wave frequency, and the tornado wanders in 60-second
 * legs until storm mode ends. Update and the trigger exit pick one of three endings: success,
 * timeout or sinking. Each ending sets done, restores the boat's drag and waves, records the
 * result and destroys the tornado, and done keeps a second ending from running.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using Random = UnityEngine.Random;
[Serializable]
public class Mission3 : MonoBehaviour {

	public int spawnSizeArea = 80;
	public GameObject tornadoPrefab;
	public AudioClip missionSuccessMusic;

	/// <summary>
	/// Wave frequency saved on enable so every ending can put it back after the storm sets it to
	/// 2.5.
	/// </summary>
	private float old_Freq;
	private MoveBoat mvBoat;

	private GameObject tornado;
	private Vector2 insideArea;
	private bool done;

	// Use this for initialization
	public virtual void OnEnable () {
		// Without a registered mission the enable does nothing, so no tornado is spawned.
		if(Simulation._mission3 == null) return;



		//allow radar
		Simulation._b_radar=1;

		Simulation._ding_snd.GetComponent<AudioSource>().Play();


		// Offset within spawnSizeArea on the XZ plane; with 80 the trigger lands at most 80 units
		// from the mission collider.
		insideArea = Random.insideUnitCircle * spawnSizeArea;
		transform.position = new Vector3(insideArea.x, 0, insideArea.y) + Simulation._missionCollider.position;


		tornado = Instantiate(tornadoPrefab, transform.position, Quaternion.identity) as GameObject;

		mvBoat = Simulation._boat.GetComponent<MoveBoat>();
		// old_Freq is saved only when the boat has a MoveBoat, yet the endings use mvBoat
		// directly.
		if(mvBoat != null ) old_Freq = mvBoat.waveFreq1;


		done=false;
		Simulation.PopUp_inst.StartCoroutine(Simulation.PopUp_inst.Show_Immediate(StartGame.str_MissionObjective3));

		StartCoroutine(showCameraPreview());
	}

	public virtual IEnumerator  showCameraPreview (){
		// The sphere point's x and y become the camera's x and z offsets, each within ±40, at a
		// fixed height of 3.
		var xz = Random.onUnitSphere * 40;
		var cameraAt = new Vector3(xz.x, 3, xz.y) + tornado.transform.position;
		Simulation._mode_preview=true;
		Simulation._camera_inner.depth=0;
		var camIndex = Simulation._cameraIndex;
		Cameras.SelectCamera(8);
		Simulation._camera.GetComponent<CameraPreview>().StartCoroutine(Simulation._camera.GetComponent<CameraPreview>().showTornado(cameraAt, tornado));

		// After two seconds the camera index saved before selecting camera 8 is restored.
		yield return new WaitForSeconds(2);
		Simulation._cameraIndex = camIndex;
	}

	public virtual IEnumerator  moveTornado (){
		// Each leg picks a target up to 230 units from the trigger and takes 60 seconds;
		// MoveObject breaks early once storm mode is off, which also ends this loop.
		while(Simulation._mode_storm) {
		var pointA = tornado.transform.position;
		insideArea = Random.insideUnitCircle * 230;
		var pointB = transform.position + new Vector3(insideArea.x, 0, insideArea.y);

		yield return StartCoroutine(MoveObject (tornado.transform, pointA, pointB , 60));
		}
	}

	public virtual void Update()
	{
		if(done) return;
		// Under one second of time left counts as a failure.
		if(Simulation._player_time_remaining< 1) {this.missionFailed();return;}
		if(Simulation._mode_docking) {this.WrapUp();return;}
		// missionFailedSinking sets done before its first wait, so later frames return at the top
		// instead of starting it again.
		if(Simulation._player_damage>=0 && Simulation._b_radar!=0) StartCoroutine(this.missionFailedSinking());
	}

	public virtual IEnumerator  OnTriggerEnter(Collider hit){
		if(hit.gameObject.tag == "Boat"){
			Simulation._mode_storm=true;
			// Each entry multiplies drag again; the endings reset it from b_DragForce rather than
			// dividing.
			Simulation._drag_force *=6;
			mvBoat.waveFreq1 = 2.5f;
			StartCoroutine(moveTornado());
			Simulation.PopUp_inst.StartCoroutine(Simulation.PopUp_inst.Show_Immediate(StartGame.str_stormOn));
			yield return new WaitForSeconds(6);
			Simulation.Functions_inst.Message_Help("j", StartGame.str_tutorial_J);

		}
	}

	public virtual void  OnTriggerExit (Collider hit){
		// Leaving the storm zone counts as success only after the boat has entered it, storm
		// mode is on and no ending has run.
		if(hit.gameObject.tag == "Boat" && Simulation._mode_storm && !done) WrapUp();
	}

	public virtual  IEnumerator MoveObject (Transform thisTransform, Vector3 startPos, Vector3 endPos, float time) {
		var i= 0.0f;
		// For time 60, i grows by deltaTime/60 each frame and reaches 1 after about 60 seconds;
		// Vector3.Lerp clamps i, so the last step lands on endPos.
		var rate = 1.0f/time;
		while (i < 1.0f) {
			if(!Simulation._mode_storm) {break;}
			i += Time.deltaTime * rate;
			thisTransform.position = Vector3.Lerp(startPos, endPos, i);
			yield return null;
		}
	}

	public virtual void WrapUp(){
		done = true;
		Simulation._b_radar=0;
		Simulation._radar.active=false;
		Simulation._mode_preview = false;
		Simulation._drag_force = mvBoat.b_DragForce;
		mvBoat.waveFreq1 = old_Freq;
		mvBoat.constantForce.force = new Vector3(0,0,0);
		Simulation.Functions_inst.updateCompletedMissions(true);
		
		Destroy(tornado);
		tornado = null;
		Simulation.Functions_inst.PlayAudioClip(missionSuccessMusic, Vector3.zero, 0.3f);
		Simulation.PopUp_inst.StartCoroutine(Simulation.PopUp_inst.Show_Immediate(StartGame.str_stormOff));	
		Simulation.Functions_inst.disableMissionObject();
		Simulation.Functions_inst.setControls();
	}

	public virtual void missionFailed(){
		done=true;
		Simulation._b_radar=0;
		Simulation._radar.active=false;
		Simulation._mode_preview = false;
		Simulation._drag_force = mvBoat.b_DragForce;
		mvBoat.waveFreq1 = old_Freq;
		mvBoat.constantForce.force = new Vector3(0,0,0);
		Simulation.Functions_inst.updateCompletedMissions(false);
		Destroy(tornado);
		tornado = null;
		Simulation.Functions_inst.disableMissionObject();
		Simulation.Functions_inst.Message_Help("i", StartGame.str_tutorial_I);
	}

	public virtual IEnumerator missionFailedSinking(){
		done=true;
		Simulation._b_radar=0;
		Simulation._radar.active=false;
		Simulation._mode_preview = false;
		Simulation._drag_force = mvBoat.b_DragForce;
		mvBoat.waveFreq1 = old_Freq;
		mvBoat.constantForce.force = new Vector3(0,0,0);
		Simulation.Functions_inst.updateCompletedMissions(false);
		yield return new WaitForSeconds(6);
		// The shown amount is 1000 plus 20 per reputation point, so reputation 5 gives 1100.
		Simulation.PopUp_inst.StartCoroutine(Simulation.PopUp_inst.Show_Immediate(string.Format(StartGame.str_sinking, (1000 + Simulation._player_reputation * 20) + StartGame.moneySymbol)));
		Destroy(tornado);
		tornado = null;
		Simulation.Functions_inst.disableMissionObject();
		Simulation.Functions_inst.Message_Help("i", StartGame.str_tutorial_I);


	}


	public virtual void hideTornado(){
		var ps = tornado.GetComponent<ParticleSystem>();
		Destroy(tornado);
		tornado = null;
	}
	

	public virtual  Vector3 RandomCircle ( Vector3 center, float  radius  ){
		float ang = Random.value * 360 ;
		Vector3 pos = default(Vector3);
		// Sine on x and cosine on z put angle 0 at center plus radius on z, and 90 at center plus
		// radius on x.
		pos.x = center.x + radius * Mathf.Sin(ang * Mathf.Deg2Rad);
		pos.z = center.z + radius * Mathf.Cos(ang * Mathf.Deg2Rad);
		pos.y = center.y;
		return new Vector3(pos.x, pos.y, pos.z);
	}

	public virtual void Main() {}
}
