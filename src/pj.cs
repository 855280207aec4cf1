/*
 * Drives the player boat through a Rigidbody, using speed, mode and damage values held in the
 * static Simulation and Weather classes. Update eases the current speed toward the target speed,
 * and in docking or storm mode applies wind drift once per second. FixedUpdate moves the boat,
 * turns it and tilts it from the horizontal input. Start resets the sinking state and the static
 * collision count, then launches looping coroutines for the speed cap, sounds, wake and KeepTrack.
 * KeepTrack lifts a stranded or capsized boat back into place and starts Sinking once damage
 * reaches zero or more. Collisions add damage in three tiers.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent(typeof(Rigidbody))]
public class pj : MonoBehaviour
{
	public float b_MaxSpeed;
	public float b_AccelerationSpeed;
	public float b_DeAccelerationSpeed;
	public float b_DragForce;
	public float b_rotateSpeedMin;
	public float b_rotateFactor=0.5f;
	public float TiltSpeed=10;
	public float maxTilt=15;
	/// <summary>
	/// The default centre of mass lies below the hull and toward its rear.
	/// </summary>
	public Vector3 b_centerOfMass=new Vector3(0.0f, -0.5f, -5.0f);
	public float b_motorFactor;
	public Transform steeringWheel;
	
	[System.NonSerialized]
	public static int collisionCount;
	
	private Transform tr;
	private int boatType;
	private ParticleEmitter wakeEmitter;
	private float b_rotateSpeed;
	 private float damage_delay;
	private float keyboardX;
	private Vector3 eulerAngleVelocity;
	private Quaternion deltaRotation;
	private float tiltAngle;
	private GameObject motor_snd;
	private GameObject splash_snd;
	public AudioClip smallCollisionClip;
	public AudioClip moderateCollisionClip;
	public AudioClip bigCollisionClip;
	private float timeleft;
	private bool sinking;
	private Vector3 waterPosTrack;
	/// <summary>
	/// Height above which the boat counts as out of the water in KeepTrack.
	/// </summary>
	private float waterThreshold=1.0f;

	public void Start()
	{
		rigidbody.interpolation=RigidbodyInterpolation.Interpolate;
		rigidbody.detectCollisions = true;
		rigidbody.centerOfMass=b_centerOfMass;
		tr=transform;
		
		wakeEmitter=Simulation._wakeObject.GetComponentInChildren(typeof(ParticleEmitter)) as ParticleEmitter;
		
		splash_snd=transform.Find("Audio - SeaSplash").gameObject;
		if(splash_snd==null)
		{
			Debug.Log("Audio - SeaSplash not found");
		}
		
		motor_snd=transform.Find("Audio - Motor").gameObject;
		if(motor_snd==null)
		{
			Debug.Log("Audio - Motor not found");
		} else
		{
			// The motor loop is not started for the E_BOAT type.
			if(GetComponent<BoatValues>().boatType!=(int)BoatType.E_BOAT) {
				motor_snd.audio.Play();
			}
		}
	
		boatType=GetComponent<BoatValues>().boatType;
		
		// Allow to Restart sinking or normal behavior of Boat
		sinking=false;
		collisionCount=0;
		
		Simulation._max_speed = b_MaxSpeed;
		
		waterPosTrack=tr.position;
		
		// Each coroutine below loops for the life of the object, except KeepTrack, which ends once
		// it hands over to Sinking.
		StartCoroutine(Boost(3));
		StartCoroutine(Sounds());
		StartCoroutine(Wakes(1));
		StartCoroutine(KeepTrack(0.4f));
	}

	public void FixedUpdate()
	{
		if(Mathf.Abs(Simulation._current_speed)>0.2f) // 1 Knot is the abs min to get movement
		{
			rigidbody.MovePosition(rigidbody.position + tr.forward * Simulation._current_speed * Time.deltaTime);
		}
		
		// keyboardX still holds the previous step's input here, because it is read only after the
		// rotation.
		eulerAngleVelocity=transform.up * b_rotateSpeed * keyboardX;
		deltaRotation=Quaternion.Euler(eulerAngleVelocity);
		rigidbody.MoveRotation(rigidbody.rotation * deltaRotation);
		// In cruise or photo mode input is not read, so keyboardX keeps its last value and the
		// boat goes on turning at that rate without tilting.
		if(Simulation._mode_cruise || Simulation._mode_photo)
		{
			return;
		}
		keyboardX=Input.GetAxis("Horizontal");
		
		// Tiliting the boat
		tiltAngle=keyboardX * maxTilt * TiltSpeed;
		rigidbody.AddRelativeTorque(0,0,tiltAngle);
	}

	/*		Engine Controller	*/
	public void accelerateSpeed()
	{
		if(Simulation._current_speed<=Simulation._target_speed)
		{
			Simulation._current_speed+=b_AccelerationSpeed * Time.deltaTime;
		} else
		{
			Simulation._current_speed-=b_DeAccelerationSpeed * Time.deltaTime;
		}
		
		// Boat rotation based on speed. To have a nice fluid navigation
		// Based on current forward speed
		b_rotateSpeed=b_rotateSpeedMin + Mathf.Abs(Simulation._current_speed)*b_rotateFactor; // Rotation. The faster the sharper the turns.
	}

	/// <summary>
	/// Splits the wind force f into world X and Z parts by apparent wind angle and sets it as a
	/// constant force. For example, at 140 degrees driftX = -f*41/80 (about -0.51f) and driftZ =
	/// f*140/180 (about 0.78f). Between 80 and 100 degrees the push is all along -X, and between
	/// 260 and 280 degrees all along +X.
	/// </summary>
	public void dragForce()
	{
		float f=Weather._wind_speed*b_DragForce;
		if(Simulation._mode_storm)
		{
			f*=1.4f;
		}
		float driftX=0;
		float driftZ=0;
		if(Weather._apparent_wind<=180)
		{
			if(Weather._apparent_wind<=80)
			{
				// This writes 1 back into the shared Weather value, so other readers also see the
				// zero replaced.
				if(Weather._apparent_wind==0)
				{
					Weather._apparent_wind=1;
				}
				driftX=-1.0f*f*Weather._apparent_wind/80;
				driftZ=-1.0f*f*((81-Weather._apparent_wind)/80);
			} else
			if(Weather._apparent_wind<=100)
			{
				driftX=-1.0f*f;
			} else
			{
				driftX=-1.0f*f*(181-Weather._apparent_wind)/80;
				driftZ=f*Weather._apparent_wind/180;
			}
			constantForce.force=new Vector3(driftX, 0.0f, driftZ);
		} else
		{
			if(Weather._apparent_wind<=260)
			{
				driftZ=f*(261-Weather._apparent_wind)/80;
				driftX=f*Weather._apparent_wind/260;
			} else
			if(Weather._apparent_wind<=280)
			{
				driftX=f;
			} else
			{
				driftZ=-1.0f*f*Weather._apparent_wind/360;
				driftX=f*(361-Weather._apparent_wind)/80;
			}
			constantForce.force=new Vector3(driftX, 0.0f, driftZ);
		}
	}

	public void Update()
	{
		accelerateSpeed();
		if(Simulation._mode_docking || Simulation._mode_storm)
		{
			// timeleft counts down so that dragForce runs once per second rather than every frame.
			timeleft-=Time.deltaTime;
			if(timeleft<=0)
			{
				dragForce();
				timeleft=1;
			}
		}
		if(keyboardX!=0)
		{
			// The wheel turns 150 times faster than the boat, in the direction of the input.
			steeringWheel.Rotate(Vector3.right*b_rotateSpeed*150* keyboardX * Time.deltaTime, Space.Self);
		}
		if(Simulation._skipper==null)
		{
			return;
		}
		
		if(keyboardX>0)
		{
			Simulation._skipper.animation.Play("turn");
		}
		
		if(keyboardX<0)
		{
			// When the turn clip is still set to play forward, its time jumps to the end so that
			// the reversed playback starts from the last frame.
			if(Simulation._skipper.animation["turn"].speed>=0)
			{
				Simulation._skipper.animation["turn"].time=Simulation._skipper.animation["turn"].length;
			}
			Simulation._skipper.animation["turn"].speed=-1;
			Simulation._skipper.animation.Play("turn");
		}
		if(Simulation._skipper.animation.isPlaying && keyboardX==0)
		{
			Simulation._skipper.animation.Stop();
		}
	}

	public IEnumerator Sounds()
	{
		while(true)
		{
			yield return null;
			// Runs every frame, so the splash volume follows speed, for example 0.1 + 10*0.04 =
			// 0.5 at speed 10.
			splash_snd.audio.volume=0.1f+Simulation._current_speed*0.04f;
			if(Simulation._current_speed>1)
			{
				if(CameraUnderwater._underwater)
				{
					motor_snd.audio.pitch=-1;
				} else
				{
					motor_snd.audio.pitch=Simulation._current_speed*b_motorFactor;
				}
				motor_snd.audio.volume=0.9f;
			} else
			{
				motor_snd.audio.pitch=1;
				motor_snd.audio.volume=-1*Simulation._current_speed * b_motorFactor;
			}
		}
	}

	public IEnumerator Wakes(float waitTime)
	{
		while(true)
		{
			// The wake is updated once a second. Emitter energy follows speed, so a faster boat
			// leaves a longer wake.
			yield return new WaitForSeconds(1);
			if(Simulation._current_speed>1)
			{
				if(!Simulation._wakeObject.active)
				{
					Simulation._wakeObject.SetActiveRecursively(true);
				}
				wakeEmitter.maxEnergy=Simulation._current_speed;
				wakeEmitter.minEnergy=wakeEmitter.maxEnergy-1;
			} else
			{
				// Each slow second starts another disableWake. Each one hides the wake only if the
				// boat is still slow six seconds later.
				StartCoroutine(disableWake());
			}
		}
	}

	public IEnumerator disableWake()
	{
		yield return new WaitForSeconds(6);
		if(Simulation._current_speed<=1)
		{
			wakeEmitter.maxEnergy=0;
			wakeEmitter.minEnergy=0;
			Simulation._wakeObject.SetActiveRecursively(false);
		}
		
	}


	public IEnumerator Boost(float waitTime)
	{
		while(true)
		{
			yield return new WaitForSeconds(waitTime);
			// With damage 0 the cap drops by 547*0.007 = 3.829, and it changes by 0.007 for each
			// point of damage.
			damage_delay=(547+Simulation._player_damage)*0.007f;
			Simulation._max_speed=b_MaxSpeed-damage_delay;
			if(boatType==(int)BoatType.E_BOAT) // EBOAT
			{
				Simulation._max_speed+=Weather._weather_boost;
			}
		}
	}

	// Ship keeps track of nominal Position on healthy water
	public IEnumerator KeepTrack(float waitTime)
	{
		while(true)
		{
			yield return new WaitForSeconds(waitTime);
			
			// Once damage reaches zero or more, control passes to Sinking and this loop ends for
			// good.
			if(Simulation._player_damage>=0)
			{
				StartCoroutine(Sinking());
				break;
			}
			// The boat counts as stranded when it is above waterThreshold or rolled between 100
			// and 250 degrees. The state must still hold after a one-second wait before anything
			// happens.
			if(tr.position.y>waterThreshold ||
			   (tr.eulerAngles.z>100 && tr.eulerAngles.z<250))
			{
				yield return new WaitForSeconds(1);

				if(tr.position.y>=waterThreshold ||
				    (tr.eulerAngles.z>=100 && tr.eulerAngles.z<=250))
				{
					if(tr.position.y>waterThreshold)
					{
						RaycastHit hit;
						Physics.Raycast(transform.position, -Vector3.up, out hit, 100);
						// If ground lies more than 3 units below, the boat is treated as still in
						// the air, and the check starts again on the next pass.
						if(hit.distance>3)
						{
							continue;
						}
					}
					// Stopping the boat and zeroing the throttle handle and steer indicator keeps
					// the controls matching the halted speed.
					Simulation._target_speed=0; // Fake boat has high angle
					Simulation._current_speed=0; // Fake boat has high angle
					Vector3 v=Simulation._throttleHandle.transform.localEulerAngles;
					v.z=0;
					Simulation._throttleHandle.transform.localEulerAngles=v;
					ThrottleHandler.steerIndicator=0;
					Simulation.Messages_inst.AddMessage(StartGame.str_backToWater);
					yield return new WaitForSeconds(1);
					if((tr.position.y>=waterThreshold ||
					    (tr.eulerAngles.z>=100 && tr.eulerAngles.z<=250)))
					{
						yield return new WaitForSeconds(1);
						if((tr.position.y>=waterThreshold ||
						    (tr.eulerAngles.z>=100 && tr.eulerAngles.z<=250)))
						{
							yield return new WaitForSeconds(1);
							if((tr.position.y>=waterThreshold ||
							    (tr.eulerAngles.z>=100 && tr.eulerAngles.z<=250)))
							{
								// After three more one-second confirmations, an airborne boat
								// slides back to its last good position, and a capsized one has
								// its roll set back to 0.
								if(tr.position.y>waterThreshold)
								{
									StartCoroutine(MoveObjTo(waterPosTrack, 1.5f));
								} else
								if(tr.eulerAngles.z>100)
								{
									if(tr.eulerAngles.z<250)
									{
										StartCoroutine(RotateObjTo(0, 1));
									}
								}
							}
						}
					}
				}
			} else
			{
				// Only positions that pass the check are recorded, so MoveObjTo always returns the
				// boat to water it last floated on.
				waterPosTrack=tr.position;
			}
		}
	}

	// Move Ship center from Pos A to Pos B for time ti.
	public IEnumerator MoveObjTo(Vector3 dest, float time)
	{
		Vector3 pointA = tr.position;
		float t = 0;
		// While the boat moves, its collider is a trigger so it can pass through obstacles; solid
		// contact returns once the move ends.
		collider.isTrigger=true;
		while (t < 1)
		{
			t += Time.deltaTime / time;
			// t may overshoot 1 on the last frame, but Vector3.Lerp clamps it, so the boat ends
			// exactly at dest.
			tr.position = Vector3.Lerp(pointA, dest, t);
			yield return null;
		}
		collider.isTrigger=false;
	}

	// Rotates Object = ship
	public IEnumerator RotateObjTo(float dest, float time)
	{
		float pointA=tr.localEulerAngles.z;
		float t = 0;
		while (t < 1)
		{
			t += Time.deltaTime / time;
			// The angles are blended linearly with no wrap-around, so going from 200 to 0 sweeps
			// down through 100 instead of taking the shorter way through 360.
			float f=Mathf.Lerp(pointA, dest, t);
			Vector3 v=tr.localEulerAngles;
			v.z=f;
			tr.localEulerAngles=v;
			yield return null;
		}
	}

	// Ship has stopped and collisions/cast made him rotate and sink.
	public IEnumerator Sinking()
	{
		// The sinking flag ensures the penalty is charged only once per run; Start clears it.
		if(!sinking)
		{
			sinking=true;
			rigidbody.useGravity=true;
			Simulation._current_speed=0;
			Simulation._target_speed=0;
			Vector3 v=Simulation._throttleHandle.transform.localEulerAngles;
			v.z=0;
			Simulation._throttleHandle.transform.localEulerAngles=v;
			ThrottleHandler.steerIndicator=0;
			// For example, reputation 5 gives a cost of 200 + 5*20 = 300, and money is clamped so
			// it never goes below 0.
			int cost=200+Simulation._player_reputation*20;
			Simulation.PopUp_inst.StartCoroutine(Simulation.PopUp_inst.Show_Immediate(string.Format(StartGame.str_sinking, cost)));
			int money=int.Parse(Simulation._player_money)-cost;
			if(money<0)
			{
				money=0;
			}
			Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.setMoney(money));
			// After eight seconds the boat is sent to the nearest yard through the scene's
			// PortServiceAreaController.
			yield return new WaitForSeconds(8);
			PortServiceAreaController ServiceArea_inst=FindObjectOfType(typeof(PortServiceAreaController)) as PortServiceAreaController;
			ServiceArea_inst.StartCoroutine(ServiceArea_inst.GoNearestYard());
		}
	}

	public IEnumerator OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.name=="Camera")
		{
			yield break;
		}
		
		// Other bodies that have a rigidbody cause damage only when they are on the NPC layer.
		// Objects without one always count.
		if(collision.gameObject.rigidbody!=null)
		{
			if(collision.gameObject.layer!=(int)GameLayer.NPC)
			{
				yield break;
			}
		}
		
		if(Simulation._mode_port)
		{
			yield break;
		}
		
		Debug.Log(collision.transform.name+"  "+rigidbody.velocity.magnitude);
		// A sqrMagnitude above 4 means a relative speed above 2. The tiers are 30, 20 or 12
		// damage, with the threshold between the lower two at a speed of about 1.41.
		if(collision.relativeVelocity.sqrMagnitude>4)
		{
			CollisionSound(bigCollisionClip, tr.position);
			Simulation._player_damage=Simulation.Functions_inst.playerDamage(30);
		} else
			if(collision.relativeVelocity.sqrMagnitude>2)
		{
			CollisionSound(moderateCollisionClip, tr.position);
				Simulation._player_damage=Simulation.Functions_inst.playerDamage(20);
		} else
		{
			CollisionSound(smallCollisionClip, tr.position);
			Simulation._player_damage=Simulation.Functions_inst.playerDamage(12);
		}
		// The docking count goes up only after the HUD collision coroutine has finished.
		yield return Simulation.HUDTop_inst.StartCoroutine(Simulation.HUDTop_inst.CollideOn());
		if(Simulation._mode_docking)
		{
				collisionCount++;
		}
	}

	// Play Sound HotSpot
	public void CollisionSound(AudioClip clip, Vector3 position)
	{
		// One shared audio source is moved to the impact point and replays, so a new hit cuts off
		// the sound of the previous one.
		Simulation._collision_snd.transform.position=position; // Sounds played at Ship location
		AudioSource aSource=Simulation._collision_snd.GetComponent<AudioSource>();
		aSource.clip=clip;
		aSource.Play();
	}
}
