/*
 * Drives a rigidbody boat on a wave surface. FixedUpdate applies buoyancy, propeller thrust, drag
 * and rudder torque, and Update eases the shared speed toward its target, flags out-of-bounds
 * positions and, when anchored or in storm mode, applies a wind-angle push. OnEnable sets up the
 * rigidbody, sounds and wake emitter and starts five looping coroutines, which OnDisable stops.
 * State is shared through static fields on Simulation, Weather and the HUD classes, chiefly
 * _current_speed, _target_speed, _player_damage and _max_speed. KeepTrack restores a stranded or
 * capsized boat and starts Sinking once damage reaches zero; Sinking charges money, sends the boat
 * to a yard and restarts KeepTrack.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent (typeof(Rigidbody))]
public class MoveBoat : MonoBehaviour {
	/// <summary>
	/// Copied into Simulation._max_speed by OnEnable and again every three seconds by Boost,
	/// lowered by damage.
	/// </summary>
	public float b_MaxSpeed;
	public float b_AccelerationSpeed;
	public float b_DeAccelerationSpeed;
	public float b_DragForce;
	public  int mass = 3000;
	public  float engineForce = 10000;
	public  int rudder = 40;
	public  int propellerTurningAngle= 20;
	/// <summary>
	/// Drag coefficients per local axis (sideways, vertical, forward), multiplied component-wise by
	/// local velocity; local velocity (1, 0, 5) gives raw drag (-6, 0, -1).
	/// </summary>
	public  Vector3 drag = new Vector3( 6, 4, 0.2f);
	public  float angularDrag = 0.8f;
	/// <summary>
	/// Box extents of the hull, used for the submerged fraction, the buoyancy offset, the propeller
	/// position and the drag depth.
	/// </summary>
	public  Vector3 size = new Vector3(3, 3, 10);
	public  int volume = 9000;
	public  Vector3 b_centerOfMass = new Vector3(0, -0.5f, 0);
	public  float b_speed_factor = 1;
	public  float b_motorFactor;
	public  string heroAnimStand;
	public  string heroAnimDrive;
	public  float camFollowDistance;
	public  float camSkipperDistance;
	public  Transform steeringWheel;
	public  ParticleSystem wakeLeft;
	public  ParticleSystem wakeRight;
	public  AudioClip gaspClip;
	/// <summary>
	/// Three sine terms with these frequencies and amplitudes are summed to sway the buoyancy point
	/// in x and z, so the boat rocks.
	/// </summary>
	public  float waveFreq1;
	public  float waveXMotion1 = 0.08f;
	public  float waveYMotion1 = 0.015f;
	public  float waveFreq2 = 1.3f;
	public  float waveXMotion2 = 0.025f;
	public  float waveYMotion2 = 0.1f;
	public  float waveFreq3 = 0.3f;
	public  float waveXMotion3 = 0.125f;
	public  float waveYMotion3 = 0.03f;
	public  float mag = 1;
	[System.NonSerialized]
	static public int collisionCount;
	
	private Transform tr;
	private int boatType;
	private ParticleEmitter wakeEmitter;
	private float damage_delay;
	private float keyboardX;
	private GameObject motor_snd;
	private GameObject splash_snd;
	private bool sinking;
	private float rpmPitch;
	private Ocean waterSurface;
	private float waterLevel;
	private Vector3 propellerPosGlobal;
	private Vector3 propellerDir;
	private float distanceFromWaterLevel;
	private Vector3 buoyancyPos;
	private Vector3 buoyancyPos1;
	private Vector3 buoyancyPos2;
	private float underWater;
	private Vector3 propellerPos;
	private float steeringAngle;
	private Vector3 dragDirection;
	private Vector3 dragForces;
	private float depth;
	private Vector3 dragAttackPosition;
	private float forwardVelo;
	/// <summary>
	/// Drag multiplier grows linearly from 1 when out of the water to this value when fully
	/// submerged.
	/// </summary>
	public int waterDragFactor = 8;
	public float percentUnderWater;
	
	public virtual void  OnEnable (){
		rigidbody.interpolation = RigidbodyInterpolation.None;
		rigidbody.mass = mass;
		rigidbody.useGravity = true;
		rigidbody.detectCollisions = true;
		rigidbody.angularDrag = angularDrag;
		rigidbody.centerOfMass = b_centerOfMass;
		tr = transform;
		// A missing Ocean is only logged; FixedUpdate reads waterSurface every step.
		waterSurface = Simulation._water.GetComponent<Ocean>();
		if (waterSurface == null)
			Debug.Log("Ocean not found!");
		// Activating the wake object first lets GetComponentInChildren, which skips inactive
		// children, find the emitter.
		Simulation._wakeObject.SetActiveRecursively(true);
		wakeEmitter = Simulation._wakeObject.GetComponentInChildren<ParticleEmitter>();
		boatType = GetComponent<BoatValues>().boatType;
		splash_snd = transform.Find("Audio - SeaSplash").gameObject;
		if (splash_snd == null)
			Debug.Log("Audio - SeaSplash not found");
		splash_snd.audio.volume = 0;
		motor_snd = transform.Find("Audio - Motor").gameObject;
		if (motor_snd == null)
			Debug.Log("Audio - Motor not found");
		else 
		{
			motor_snd.audio.volume = 0;
			motor_snd.audio.Play();
			// A sailboat in sailing mode has its motor stopped at once, so Sounds skips its pitch
			// updates.
			if (Simulation._boat_type == Simulation.BoatType.SAILBOAT && Simulation._mode_sailing == true)
				motor_snd.audio.Stop();
		}
		sinking = false;
		collisionCount = 0;
		Simulation._max_speed = b_MaxSpeed;
		Simulation._drag_force = b_DragForce;
		// Seeds the last known on-water position that KeepTrack returns to.
		Simulation._waterPosTrack1 = tr.position;
		// Coroutines are started by name, so Sinking can restart KeepTrack the same way; the
		// argument is each loop's interval, and Sounds ignores it and runs every frame.
		StartCoroutine("Boost", 3.0f);
		StartCoroutine("Sounds", 0f);
		StartCoroutine("KeepTrack", 1f);
		StartCoroutine("SpeedNeedle", 0.05f);
		StartCoroutine("Wakes", 0.8f);
	}
	
	public virtual void  FixedUpdate (){
		// While sinking, no buoyancy, thrust or drag is applied.
		if (sinking == true)
			return;
		keyboardX = 0;
		keyboardX = Input.GetAxis("Horizontal");
		waterLevel = waterSurface.GetWaterHeightAtLocation(tr.position.x, tr.position.z);
		distanceFromWaterLevel = tr.position.y - waterLevel;
		// Fraction of hull height below the surface: with size.y 3 and the centre 0.5 above water,
		// (-0.5 + 1.5) / 3 = 0.33; 1.5 below gives 1, 1.5 above gives 0.
		percentUnderWater = Mathf.Clamp01((-distanceFromWaterLevel + 0.5f * size.y) / size.y);
		
		// right.y and forward.y measure roll and pitch; the negated offset moves the lift point
		// toward the lower side, so a raised bow puts lift at the stern and the hull levels.
		buoyancyPos = tr.TransformPoint(-new Vector3(tr.right.y * size.x * 0.5f, 0, tr.forward.y * size.z * 0.5f));
		buoyancyPos.x += waveXMotion1 * Mathf.Sin(waveFreq1 * Time.time) + waveXMotion2 * Mathf.Sin(waveFreq2 * Time.time) + waveXMotion3 * Mathf.Sin(waveFreq3 * Time.time);
		buoyancyPos.z += waveYMotion1 * Mathf.Sin(waveFreq1 * Time.time) + waveYMotion2 * Mathf.Sin(waveFreq2 * Time.time) + waveYMotion3 * Mathf.Sin(waveFreq3 * Time.time);
		// Gravity points down, so the negated product lifts; with volume 9000 at half submersion
		// that is about 44000 N against a 3000 kg hull's weight of about 29000 N.
		rigidbody.AddForceAtPosition((-volume * percentUnderWater) * mag * Physics.gravity, buoyancyPos);
		// Propeller sits at the bottom of the stern in local space.
		propellerPos = new Vector3(0, -size.y * 0.5f, -size.z * 0.5f);
		propellerPosGlobal = tr.TransformPoint(propellerPos);
		// Thrust applies only while the propeller is below the water height sampled at the hull
		// centre.
		if (propellerPosGlobal.y < waterLevel)
		{
			// Full input turns the thrust by 20 degrees; positive input pushes the stern left,
			// swinging the bow right.
			steeringAngle = keyboardX * propellerTurningAngle * Mathf.Deg2Rad;
			propellerDir = tr.forward * Mathf.Cos(steeringAngle) - tr.right * Mathf.Sin(steeringAngle);
			// Thrust scales with the shared speed, so a negative speed drives astern.
			rigidbody.AddForceAtPosition(propellerDir * Simulation._current_speed * engineForce, propellerPosGlobal);
		}
		dragDirection = tr.InverseTransformDirection(rigidbody.velocity);
		dragForces = -Vector3.Scale(dragDirection, drag);
		// Vertical half-extent of the tilted box; a level hull with size.y 3 gives 1.5.
		depth = Mathf.Abs(tr.forward.y) * size.z * 0.5f + Mathf.Abs(tr.up.y) * size.y * 0.5f;
		dragAttackPosition = new Vector3(tr.position.x, waterLevel - depth, tr.position.z);
		// Multiplying by speed makes this drag quadratic; half submerged with factor 8 scales it
		// by 1 + 0.5 * 7 = 4.5, applied below the hull to resist tipping.
		rigidbody.AddForceAtPosition(tr.TransformDirection(dragForces) * rigidbody.velocity.magnitude * (1 + (percentUnderWater * (waterDragFactor - 1))), dragAttackPosition);
		// Extra linear drag at the centre of mass.
		rigidbody.AddForce(tr.TransformDirection(dragForces) * 500);
		forwardVelo = Vector3.Dot(rigidbody.velocity, tr.forward);
		// Turning torque grows with forward speed squared, so the boat cannot turn at rest and
		// turns the same way astern.
		rigidbody.AddTorque(tr.up * forwardVelo * forwardVelo * rudder * keyboardX);
	}
	
	public virtual void  OnDisable (){
		// With no boat registered the coroutines and effects are left as they are.
		if (Simulation._boat == null)
			return;
		StopAllCoroutines();
		Simulation._current_speed = 0;
		Simulation._target_speed = 0;
		wakeLeft.emissionRate = 0;
		wakeRight.emissionRate = 0;
		wakeEmitter.maxEnergy = 0;
		wakeEmitter.minEnergy = 0;
		splash_snd.audio.volume = 0;
		motor_snd.audio.volume = 0;
	}
	
	/// <summary>
	/// Runs once per frame from Update; with acceleration 2 and 0.02 s frames speed moves 0.04 per
	/// frame, and without a clamp it hovers one step around the target.
	/// </summary>
	public virtual void  accelerateSpeed (){
		if (Simulation._current_speed <= Simulation._target_speed)
			Simulation._current_speed = Simulation._current_speed + (b_AccelerationSpeed * Time.deltaTime);
		else 
			Simulation._current_speed = Simulation._current_speed - (b_DeAccelerationSpeed * Time.deltaTime);
	}
	
	/// <summary>
	/// Turns the apparent wind angle in degrees into a world-space push on the ConstantForce
	/// component; with drag 100, 40 degrees gives (-50, 0, -51.25) and 90 gives (-100, 0, 0), and
	/// angles above 180 mirror to positive x.
	/// </summary>
	public virtual void  dragForce (){
		float X = 0;
		float Z = 0;
		if (Weather._apparent_wind <= 180) {
			if (Weather._apparent_wind <= 80) {
				if (Weather._apparent_wind == 0)
					Weather._apparent_wind = 1;
				X = -1 * Simulation._drag_force * Weather._apparent_wind / 80;
				Z = -1 * Simulation._drag_force * (81 - Weather._apparent_wind) / 80;
			}
			else if (Weather._apparent_wind <= 100)
				X = -1 * Simulation._drag_force;
			else {
				X = -1 * Simulation._drag_force * (181 - Weather._apparent_wind) / 80;
				Z = Simulation._drag_force * Weather._apparent_wind / 180;
			}
			constantForce.force = new Vector3(X, 0, Z);
		}
		else {
			if (Weather._apparent_wind <= 260) {
				Z = Simulation._drag_force * (261 - Weather._apparent_wind) / 80;
				X = Simulation._drag_force * Weather._apparent_wind / 260;
			}
			else if (Weather._apparent_wind <= 280)
				X = Simulation._drag_force;
			else {
				Z = -1 * Simulation._drag_force * Weather._apparent_wind / 360;
				X = Simulation._drag_force * (361 - Weather._apparent_wind) / 80;
			}
			constantForce.force = new Vector3(X, 0, Z);
		}
	}
	
	public virtual void  Update (){
		accelerateSpeed();
		HUD_top._outOfBounds = false;
		// Out of bounds means x or z outside -2400 to 4400; the flag is cleared first so it
		// reflects only this frame.
		if (tr.position.x > 4400 || tr.position.x < -2400)
			HUD_top._outOfBounds = true;
		if (tr.position.z > 4400 || tr.position.z < -2400)
			HUD_top._outOfBounds = true;
		if (Simulation._b_anchor != 0 || Simulation._mode_storm)
		{
			// The force persists on the component, so recomputing every 25th frame is enough.
			if (Time.frameCount % 25 == 0)
				dragForce();
		}
		
		// keyboardX comes from the last FixedUpdate; full input spins the wheel 150 degrees per
		// second.
		if (keyboardX != 0)
			steeringWheel.Rotate(Vector3.right * 150 * keyboardX * Time.deltaTime, Space.Self);
	}
	
	public virtual IEnumerator  Sounds ( float waittime  ){
		while (true) {
			yield return null;
			float speed = Mathf.Abs(Simulation._current_speed);
			float fov = Simulation._camera_inner.fieldOfView;
			// The first two camera views use fixed levels; others derive them from the field of
			// view, so at 60 degrees the motor is 0.25 and splash at speed 10 is 0.04 + 0.5 * 10 *
			// 0.03 = 0.19.
			if (Simulation._cameraIndex < 2) {
				splash_snd.audio.volume = 0.04f * speed;
				motor_snd.audio.volume = 0.45f;
			}
			else {
				splash_snd.audio.volume = 0.04f + (1.1f - fov * 0.01f) * speed * 0.03f;
				motor_snd.audio.volume = 0.55f - fov * 0.005f;
			}
			splash_snd.audio.pitch = 0.6f + speed * 0.016f;
			if (motor_snd.audio.isPlaying == false)
				continue;
			// Above 2.2 the pitch rises linearly with speed, or goes negative to play backwards
			// while the camera is underwater; below it decays 0.07 per second until no longer
			// positive.
			if (speed > 2.2f) {
				if (CameraUnderwater._underwater)
					motor_snd.audio.pitch = -0.5f;
				else 
					motor_snd.audio.pitch = 0.4f + speed * b_motorFactor;
			}
			else if (motor_snd.audio.pitch > 0)
				motor_snd.audio.pitch = motor_snd.audio.pitch - 0.07f * Time.deltaTime;
		}
	}
	
	/// <summary>
	/// Every 0.8 s: speed 6 gives wake energy 3 to 4, and at speed 10 and over it is capped at 7 to
	/// 8.
	/// </summary>
	public virtual IEnumerator  Wakes ( float waitTime  ){
		while (true) {
			yield return new WaitForSeconds(waitTime);
			float wake_energy = Mathf.Abs(Simulation._current_speed);
			if (wake_energy > 2) {
				if (!Simulation._wakeObject.active) {
					Simulation._wakeObject.SetActiveRecursively(true);
					wakeEmitter.emit = true;
				}
				wakeEmitter.maxEnergy = wake_energy - 2;
				wakeEmitter.maxEnergy = Mathf.Clamp(wakeEmitter.maxEnergy, 0, 8);
				wakeEmitter.minEnergy = wakeEmitter.maxEnergy - 1;
			}
			else 
				StartCoroutine(disableWake());
			if (wake_energy > 5) {
				// Side wakes appear above speed 5 at three particles per speed unit, so speed 8
				// emits 24.
				wakeLeft.emissionRate = 3 * wake_energy;
				wakeRight.emissionRate = wakeLeft.emissionRate;
			}
			else {
				wakeLeft.emissionRate = 0;
				wakeRight.emissionRate = 0;
			}
		}
	}
	
	public virtual IEnumerator  disableWake (){
		// Rechecking after four seconds keeps the wake through short slowdowns.
		yield return new WaitForSeconds(4.0f);
		if (Mathf.Abs(Simulation._current_speed) > 2)
			yield break;
		if (!Simulation._wakeObject.active)
			yield break;
		wakeEmitter.maxEnergy = 0;
		wakeEmitter.minEnergy = 0;
		wakeLeft.emissionRate = 0;
		wakeRight.emissionRate = 0;
		Simulation._wakeObject.SetActiveRecursively(false);
	}
	
	public virtual IEnumerator  Boost ( float waitTime  ){
		while (true) {
			yield return new WaitForSeconds(waitTime);
			// Damage is negative and counts up toward zero; damage -347 gives (547 - 347) * 0.008
			// = 1.6 off the top speed, and -547 none.
			damage_delay = (547 + Simulation._player_damage) * 0.008f;
			Simulation._max_speed = b_MaxSpeed - damage_delay;
			if (boatType == Simulation.BoatType.SAILBOAT)
				Simulation._max_speed = b_MaxSpeed + Weather._weather_boost;
		}
	}
	
	public virtual IEnumerator  Sinking (){
		// The flag stops a second Sinking from repeating the charge; it also freezes FixedUpdate.
		if (sinking == false) {
			sinking = true;
			Simulation._current_speed = 0;
			Simulation._target_speed = 0;
			Vector3 throttleAngles = Simulation._throttleHandle.transform.localEulerAngles;
			throttleAngles.z = 0;
			Simulation._throttleHandle.transform.localEulerAngles = throttleAngles;
			ThrottleHandler.steerIndicator = 0;
			Simulation._b_anchor = 0;
			Simulation._b_dive = 0;
			Simulation._b_radar = 0;
			Simulation._mode_sailing = true;
			if (Simulation._mode_docking)
				Simulation.DockingMode_inst.buttonAnchorOff();
			if (Simulation._tourist != null)
				Simulation.Functions_inst.destroyPassenger();
			if (Simulation._player_time_remaining != -999)
				Simulation.Countdown_inst.TimeExpired("");
			// Reputation 10 gives a cost of 1200.
			int cost = 1000 + (Simulation._player_reputation * 20);
			string cost_str = (cost + StartGame.moneySymbol);
			Simulation.PopUp_inst.StartCoroutine(Simulation.PopUp_inst.Show_Immediate(string.Format(StartGame.str_sinking, cost_str)));
			int money = int.Parse(Simulation._player_money) - cost;
			Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.setMoney(money));
			yield return new WaitForSeconds(8f);
			// With negative money the boat stays in place and KeepTrack is not restarted.
			if (money < 0) {
				sinking = false;
				yield break;
			}
			Simulation.Fader_inst.StartCoroutine(Simulation.Fader_inst.FadeInSlowly());
			yield return new WaitForSeconds(2f);
			// After the fade, the nearest yard coroutine relocates the boat; KeepTrack restarts
			// two seconds later.
			PortServiceAreaController ServiceArea_inst = FindObjectOfType(typeof(PortServiceAreaController)) as PortServiceAreaController;
			ServiceArea_inst.StartCoroutine(ServiceArea_inst.GoNearestYard());
			yield return new WaitForSeconds(2f);
			sinking = false;
			StartCoroutine("KeepTrack", 1f);
		}
	}
	
	public virtual IEnumerator  KeepTrack ( float waitTime  ){
		// Counts consecutive bad checks: -1 after a good one, 0 on the first bad one, 1 warns and
		// 2 resets.
		int inactiveTimes = (-1);
		while (true) {
			yield return new WaitForSeconds(waitTime);
			// Damage counts up toward zero; reaching zero starts sinking and ends this tracking
			// loop until the yard has mended the boat.
			if (Simulation._player_damage >= 0) {
				StartCoroutine(Sinking());
				yield break;
			}
			if (inactiveTimes > 2)
				Simulation.Messages_inst.AddMessage(StartGame.str_resetPosition);
			inactiveTimes++;
			// Bad means more than 0.3 above the water or rolled between 100 and 250 degrees,
			// upside down.
			if (distanceFromWaterLevel > 0.3f || (tr.eulerAngles.z > 100 && tr.eulerAngles.z < 250)) {
				if (inactiveTimes == 1) {
					if (distanceFromWaterLevel > 0.3f) {
						int layerMask = 1 << (LayerMask.NameToLayer("Default"));
						RaycastHit hit = default(RaycastHit);
						// Casting down 20 units from height 10, no hit or a hit more than 10 away
						// is not counted as stranded, so the counter resets.
						Physics.Raycast(new Vector3(tr.position.x, 10, tr.position.z), -Vector3.up, out hit, 20, layerMask);
						if (hit.distance != 0)
							Debug.Log("@@ KEEPTRACK: " + hit.distance + "  " + hit.transform.name);
						if (hit.distance > 10 || hit.distance == 0) {
							inactiveTimes = (-1);
							continue;
						}
					}
					Simulation.Messages_inst.AddMessage(string.Format(StartGame.str_backToWater, "1"));
				}
				if (inactiveTimes == 2) {
					inactiveTimes = (-1);
					Simulation._target_speed = 0;
					Simulation._current_speed = 0;
					Vector3 throttleAngles = Simulation._throttleHandle.transform.localEulerAngles;
					throttleAngles.z = 0;
					Simulation._throttleHandle.transform.localEulerAngles = throttleAngles;
					ThrottleHandler.steerIndicator = 0;
					if (distanceFromWaterLevel > 0.3f)
						StartCoroutine(MoveObjTo(Simulation._waterPosTrack1, 1.5f));
					else if (tr.eulerAngles.z > 100)
						if (tr.eulerAngles.z < 250)
							StartCoroutine(RotateObjTo(0, 1));
				}
			}
			else {
				inactiveTimes = (-1);
				// Two recent good positions are kept; only the newest is used here.
				Simulation._waterPosTrack2 = Simulation._waterPosTrack1;
				Simulation._waterPosTrack1 = tr.position;
			}
		}
	}
	
	public virtual IEnumerator  MoveObjTo ( Vector3 dest , float time  ){
		Vector3 pointA = tr.position;
		float t = 0;
		// As a trigger the hull passes through whatever it is stranded on; Vector3.Lerp clamps t,
		// so overshooting 1 ends at dest.
		collider.isTrigger = true;
		while (t < 1) {
			t += Time.deltaTime / time;
			tr.position = Vector3.Lerp(pointA, dest, t);
			yield return null;
		}
		collider.isTrigger = false;
	}
	
	public virtual IEnumerator  RotateObjTo ( float dest , float time  ){
		float pointA = tr.localEulerAngles.z;
		float t = 0;
		while (t < 1) {
			t = t + (Time.deltaTime / time);
			// Mathf.Lerp is not angle-aware, so a roll of 200 unwinds back through 100 rather than
			// on through 360.
			float newRot = Mathf.Lerp(pointA, dest, t);
			Vector3 angles = tr.localEulerAngles;
			angles.z = newRot;
			tr.localEulerAngles = angles;
			yield return null;
		}
	}
	
	public virtual void  OnCollisionEnter ( Collision collision  ){
		if (collision.gameObject.name == "Camera")
			return;
		if (Simulation._mode_port)
			return;
		// Other rigidbodies are ignored unless on the NPC layer; static scenery and NPCs count.
		if (collision.gameObject.rigidbody != null)
			if (collision.gameObject.layer != LayerMask.NameToLayer("NPC"))
				return;
		Debug.Log("@@ Collided: " + collision.transform.name + " vel: " + collision.relativeVelocity.sqrMagnitude);
		// Bands are on squared relative speed: above 6 (about 2.45 m/s) is hard, above 4 medium,
		// above 2 low; hard to low add 30, 20 and 12 damage, soft adds none.
		if (collision.relativeVelocity.sqrMagnitude > 6) {
			CollisionSound(Simulation._crashHard_snd, tr.position);
			StartCoroutine(ShakeCamera(0.004f));
			if (Simulation._b_anchor > 0)
				collisionCount += 4;
			Simulation._player_damage = Simulation.Functions_inst.playerDamage(30);
		}
		else if (collision.relativeVelocity.sqrMagnitude > 4) {
			CollisionSound(Simulation._crashMedium_snd, tr.position);
			StartCoroutine(ShakeCamera(0.002f));
			if (Simulation._b_anchor > 0)
				collisionCount += 3;
			Simulation._player_damage = Simulation.Functions_inst.playerDamage(20);
		}
		else if (collision.relativeVelocity.sqrMagnitude > 2f) {
			CollisionSound(Simulation._crashLow_snd, tr.position);
			StartCoroutine(ShakeCamera(0.001f));
			if (Simulation._b_anchor > 0)
				collisionCount += 2;
			Simulation._player_damage = Simulation.Functions_inst.playerDamage(12);
		}
		else {
			CollisionSound(Simulation._crashSoft_snd, tr.position);
			StartCoroutine(ShakeCamera(0.001f));
			if (Simulation._b_anchor > 0)
				collisionCount++;
		}
		Simulation.HUDTop_inst.StartCoroutine(Simulation.HUDTop_inst.CollideOn());
		// A gasp plays on about half of the hits.
		if (Random.value > 0.5f)
			AudioSource.PlayClipAtPoint(gaspClip, tr.position);
	}
	
	public virtual void  CollisionSound ( GameObject clip , Vector3 position  ){
		// One shared sound object is moved to the hit and replayed, so a new hit restarts it.
		clip.transform.position = position;
		AudioSource cs = clip.GetComponent<AudioSource>();
		cs.Play();
	}
	
	public virtual IEnumerator  ShakeCamera ( float magnitude  ){
		// Each offset is added to the current rotation; at 60 fps intensity falls from 20 to 0.01
		// in about 42 frames, roughly 0.7 s.
		Transform cam = Camera.main.transform;
		float shakeInt = 20f;
		while (shakeInt > 0.01f) {
			// Shake intensity decays by 10 times itself per second, approaching zero gradually, so
			// the shake ends once it is below 0.01.
			shakeInt -= 10 * shakeInt * Time.deltaTime;
			Quaternion rot = cam.rotation;
			rot.x = cam.rotation.x + Random.Range(-magnitude * shakeInt, magnitude * shakeInt);
			cam.rotation = rot;
			rot = cam.rotation;
			rot.y = cam.rotation.y + Random.Range(-magnitude * shakeInt, magnitude * shakeInt);
			cam.rotation = rot;
			rot = cam.rotation;
			rot.z = cam.rotation.z + Random.Range(-magnitude * shakeInt, magnitude * shakeInt);
			cam.rotation = rot;
			yield return null;
		}
	}
	
	public virtual IEnumerator  SpeedNeedle ( float waitTime  ){
		while (true) {
			yield return new WaitForSeconds(waitTime);
			// Every 0.05 s the needle gets velocity magnitude times 30, so 5 m/s reads 150.
			HUD_indicators.current_speed_needle = rigidbody.velocity.magnitude * 30;
			if (HUD_indicators.current_speed_needle < 0)
				HUD_indicators.current_speed_needle = 0;
		}
	}
	
	public virtual void  Main (){}
}
