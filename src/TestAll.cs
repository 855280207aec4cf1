/*
 * Debug hotkeys: Update maps keys 1 through 0 to setup routines that write the shared static
 * fields on Simulation and start coroutines or timers on the instances it holds. Most setup
 * routines run the same sequence. They call teleportingTasks, make the boat's rigidbody kinematic
 * and set the port fields. Then they move the boat, place the camera behind it and clear every
 * MissionController through resetMissionAreas. Last, they give MissionArea1 a mission_id, set the
 * remaining time, start the countdown and make the boat non-kinematic again. Awake sets the static
 * Demo flag, which all instances share.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class TestAll : MonoBehaviour
{
	public bool onn;

	public GUISkin hudSkin;

	public string value;

	public GameObject spawn;

	/// <summary>
	/// Static, so one value is shared by every instance; this class only ever sets it to true.
	/// </summary>
	[NonSerialized]
	public static bool Demo;

	/// <summary>
	/// Holds the MissionController of MissionArea1; each routine that uses it looks it up again
	/// first, so it carries nothing between calls, but the scene needs an active object named
	/// MissionArea1.
	/// </summary>
	private MissionController m_controller;

	private Transform posObject;

	public virtual void Awake()
	{
		Demo = true;
		this.onn = false;
	}

	public virtual void Start()
	{
		// GameObject.Find only returns active objects, so spawn stays null if spawn_Underwater is
		// missing or inactive at Start, and setBidders1 and setBidders2 depend on it.
		this.spawn = GameObject.Find("spawn_Underwater");
	}

	public virtual void Update()
	{
		// The checks form one else-if chain in key order 1 to 0, so if several keys go down in the
		// same frame only the first in that order runs.
		if (Input.GetKeyDown("1"))
		{
			// Int Random.Range excludes the max, so the money is 800 to 2999.
			Simulation._treasureMoney = UnityEngine.Random.Range(800, 3000);
			Simulation._treasureStoriesIndex = 0;
			Simulation._divingGear = 100;
			Simulation._treasurePosition = Vector3.zero;
			// The object is activated before StartCoroutine because Unity will not start a
			// coroutine on a behaviour whose GameObject is inactive.
			Simulation.BIDOther_inst.gameObject.active = true;
			Simulation.BIDOther_inst.StartCoroutine(Simulation.BIDOther_inst.showTreasure());
		}
		else
		{
			if (Input.GetKeyDown("2"))
			{
				Simulation._treasureMoney = UnityEngine.Random.Range(800, 3000);
				Simulation._treasureStoriesIndex = 2;
				Simulation._divingGear = 600;
				Simulation.Treasure_inst.StartCoroutine(Simulation.Treasure_inst.dive());
			}
			else
			{
				if (Input.GetKeyDown("3"))
				{
					this.Dock_();
				}
				else if (Input.GetKeyDown("4"))
				{
					this.Photo();
				}
				else
				{
					if (Input.GetKeyDown("5"))
					{
						this.Rescue();
					}
					else
					{
						if (Input.GetKeyDown("6"))
						{
							// cruiseShip is an iterator, so it must go through StartCoroutine; a
							// direct call would only build the iterator and run none of its body.
							this.StartCoroutine(this.cruiseShip());
						}
						else
						{
							if (Input.GetKeyDown("7"))
							{
								this.Storm();
							}
							else
							{
								if (Input.GetKeyDown("8"))
								{
									this.pirates();
								}
								else
								{
									if (Input.GetKeyDown("9"))
									{
										// Key 9 sets both port fields to -1, clears every mission
										// area, and writes -999 time and 1 damage; no timer is
										// started.
										Simulation._destination_port = -1;
										Simulation._current_port = -1;
										this.resetMissionAreas();
										Simulation.Functions_inst.disableMissionObject();
										Simulation._player_time_remaining = -999;
										Simulation._player_damage = 1;
									}
									else
									{
										if (Input.GetKeyDown("0"))
										{
											Simulation.Countdown_inst.TimeExpired(StartGame.c_str11);
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}

	public virtual void setBidders1()
	{
		this.spawn.active = false;
	}

	public virtual void setBidders2()
	{
		this.spawn.active = true;
	}

	public virtual void substr()
	{
		// The reputation change is drawn from -12 to 13, since 14 is excluded; the coroutine
		// belongs to Functions_inst, so disabling this behaviour does not stop it.
		Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.playerReputation(UnityEngine.Random.Range(-12, 14)));
	}

	public virtual void randMission()
	{
		Simulation.Functions_inst.teleportingTasks();
		// The body is kinematic while its transform is set by hand, so physics forces do not act
		// on it during the jump; it is released at the end.
		Simulation._boat.rigidbody.isKinematic = true;
		Simulation._destination_port = 2;
		Simulation._current_port = -1;
		Simulation._inMission = false;
		this.m_controller = GameObject.Find("MissionArea1").GetComponent<MissionController>();
		// This is -1, the same value resetMissionAreas writes below, so MissionArea1 ends cleared
		// either way.
		this.m_controller.mission_id = -1;
		Simulation._boat.transform.position = new Vector3(1573f, 0.17f, 660f);
		Simulation._boat.transform.localRotation = Quaternion.Euler(0f, -91f, 0f);
		// TransformPoint maps the local offset (0, 4, -30) through the boat's rotation, so the
		// camera sits 4 up and 30 behind along the boat's own axes wherever it faces; LookAt then
		// aims it at the boat.
		Simulation._camera.transform.position = Simulation._boat.transform.TransformPoint(0f, 4f, -30f);
		Simulation._camera.transform.LookAt(Simulation._boat.transform.position);
		this.resetMissionAreas();
		Simulation.Functions_inst.disableMissionObject();
		// randMission gives 140 time, while Photo, Storm, Rescue and cruiseShip give 1400.
		Simulation._player_time_remaining = 140;
		Simulation.Countdown_inst.startTimer();
		Simulation._boat.rigidbody.isKinematic = false;
	}

	/// <summary>
	/// Photo, Storm and Rescue differ only in the mission_id they give MissionArea1 (0, 3 and 2);
	/// cruiseShip uses 1 and also changes the heading, the camera and the timing.
	/// </summary>
	public virtual void Photo()
	{
		Simulation.Functions_inst.teleportingTasks();
		Simulation._boat.rigidbody.isKinematic = true;
		Simulation._destination_port = 2;
		Simulation._current_port = -1;
		Simulation._inMission = false;
		Simulation._boat.transform.position = new Vector3(1573f, 0.17f, 660f);
		Simulation._boat.transform.localRotation = Quaternion.Euler(0f, -91f, 0f);
		Simulation._camera.transform.position = Simulation._boat.transform.TransformPoint(0f, 4f, -30f);
		Simulation._camera.transform.LookAt(Simulation._boat.transform.position);
		// resetMissionAreas must run before mission_id is set, because it writes -1 into every
		// MissionController, MissionArea1 included, and would erase the id.
		this.resetMissionAreas();
		Simulation.Functions_inst.disableMissionObject();
		this.m_controller = GameObject.Find("MissionArea1").GetComponent<MissionController>();
		this.m_controller.mission_id = 0;
		Simulation._player_time_remaining = 1400;
		Simulation.Countdown_inst.startTimer();
		Simulation._boat.rigidbody.isKinematic = false;
	}

	public virtual void Storm()
	{
		Simulation.Functions_inst.teleportingTasks();
		Simulation._boat.rigidbody.isKinematic = true;
		Simulation._destination_port = 2;
		Simulation._current_port = -1;
		Simulation._inMission = false;
		Simulation._boat.transform.position = new Vector3(1573f, 0.17f, 660f);
		Simulation._boat.transform.localRotation = Quaternion.Euler(0f, -91f, 0f);
		Simulation._camera.transform.position = Simulation._boat.transform.TransformPoint(0f, 4f, -30f);
		Simulation._camera.transform.LookAt(Simulation._boat.transform.position);
		this.resetMissionAreas();
		Simulation.Functions_inst.disableMissionObject();
		this.m_controller = GameObject.Find("MissionArea1").GetComponent<MissionController>();
		this.m_controller.mission_id = 3;
		Simulation._player_time_remaining = 1400;
		Simulation.Countdown_inst.startTimer();
		Simulation._boat.rigidbody.isKinematic = false;
	}

	public virtual void Rescue()
	{
		Simulation.Functions_inst.teleportingTasks();
		Simulation._boat.rigidbody.isKinematic = true;
		Simulation._destination_port = 2;
		Simulation._current_port = -1;
		Simulation._inMission = false;
		Simulation._boat.transform.position = new Vector3(1573f, 0.17f, 660f);
		Simulation._boat.transform.localRotation = Quaternion.Euler(0f, -91f, 0f);
		Simulation._camera.transform.position = Simulation._boat.transform.TransformPoint(0f, 4f, -30f);
		Simulation._camera.transform.LookAt(Simulation._boat.transform.position);
		this.resetMissionAreas();
		Simulation.Functions_inst.disableMissionObject();
		this.m_controller = GameObject.Find("MissionArea1").GetComponent<MissionController>();
		this.m_controller.mission_id = 2;
		Simulation._player_time_remaining = 1400;
		Simulation.Countdown_inst.startTimer();
		Simulation._boat.rigidbody.isKinematic = false;
	}

	public virtual IEnumerator cruiseShip()
	{
		Simulation.Functions_inst.teleportingTasks();
		Simulation._boat.rigidbody.isKinematic = true;
		Simulation._destination_port = 2;
		Simulation._current_port = -1;
		Simulation._inMission = false;
		Simulation._boat.transform.position = new Vector3(1573f, 0.17f, 660f);
		// The heading is yaw 0 here rather than the -91 of the other mission setups.
		Simulation._boat.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		Simulation._camera.transform.position = Simulation._boat.transform.TransformPoint(0f, 4f, -30f);
		Simulation._camera.transform.LookAt(Simulation._boat.transform.position);
		Simulation._player_time_remaining = 1400;
		Cameras.SelectCamera(3);
		// Suspends for one frame: the boat stays kinematic and the mission areas keep their old
		// ids until the coroutine resumes next frame.
		yield return null;
		this.resetMissionAreas();
		Simulation.Functions_inst.disableMissionObject();
		this.m_controller = GameObject.Find("MissionArea1").GetComponent<MissionController>();
		this.m_controller.mission_id = 1;
		Simulation.Countdown_inst.startTimer();
		Simulation._boat.rigidbody.isKinematic = false;
	}

	public virtual void pirates()
	{
		Simulation.Functions_inst.teleportingTasks();
		Simulation._boat.rigidbody.isKinematic = true;
		// No mission id is set and no timer is started; only the time field is written, with -999.
		Simulation._destination_port = -1;
		Simulation._current_port = -1;
		Simulation._player_time_remaining = -999;
		this.resetMissionAreas();
		Simulation.Functions_inst.disableMissionObject();
		// With yaw 0 and unit scale the camera lands at (1100, 4.17, 250), 30 behind on the z
		// axis.
		Simulation._boat.transform.position = new Vector3(1100f, 0.17f, 280f);
		Simulation._boat.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		Simulation._camera.transform.position = Simulation._boat.transform.TransformPoint(0f, 4f, -30f);
		Simulation._camera.transform.LookAt(Simulation._boat.transform.position);
		Simulation._boat.rigidbody.isKinematic = false;
	}

	public virtual void pirates2()
	{
		Simulation.Functions_inst.teleportingTasks();
		Simulation._boat.rigidbody.isKinematic = true;
		Simulation._destination_port = -1;
		Simulation._current_port = -1;
		Simulation._player_time_remaining = -999;
		this.resetMissionAreas();
		Simulation.Functions_inst.disableMissionObject();
		Simulation._boat.transform.position = new Vector3(2684f, 0.17f, 2003f);
		Simulation._boat.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		Simulation._camera.transform.position = Simulation._boat.transform.TransformPoint(0f, 4f, -30f);
		Simulation._camera.transform.LookAt(Simulation._boat.transform.position);
		Simulation._boat.rigidbody.isKinematic = false;
	}

	public virtual void getTouristOnBoard()
	{
		// The template is a child named Tourist under the selected passenger's parent; Find
		// returns null if there is none, and tourist.gameObject then throws.
		Transform tourist = Simulation._selectedPassenger.transform.parent.Find("Tourist");
		// Int range excludes the max, so any spawn in the list can be picked.
		Simulation._touristSpawnId = UnityEngine.Random.Range(0, Simulation._touristSpawns.Count);
		// _touristSpawns must not be empty: Range(0, 0) returns 0 and indexing an empty list
		// throws. The clip name comes from the chosen spawn, so which animation plays depends on
		// where the tourist is placed.
		string animId = Simulation._touristSpawns[Simulation._touristSpawnId].GetComponent<TouristAnimation>().animId;
		Simulation._tourist = UnityEngine.Object.Instantiate(tourist.gameObject, Simulation._touristSpawns[Simulation._touristSpawnId].position, Simulation._touristSpawns[Simulation._touristSpawnId].rotation) as GameObject;
		// Parented to the boat so it moves with it.
		Simulation._tourist.transform.parent = Simulation._boat.transform;
		Simulation._tourist.layer = LayerMask.NameToLayer("MyBoat");
		// Turning it off and on again runs the disable and enable callbacks of the components on
		// this object after it has been placed and parented.
		Simulation._tourist.active = false;
		Simulation._tourist.active = true;
		Simulation._tourist.GetComponentInChildren<Animation>().Play(animId, PlayMode.StopAll);
	}

	public virtual void Dock_()
	{
		Simulation.Functions_inst.teleportingTasks();
		Simulation._boat.rigidbody.isKinematic = true;
		// Unlike the mission setups, it sets _inMission to true and targets port 23 with 800 time,
		// and it leaves every mission area cleared.
		Simulation._destination_port = 23;
		Simulation._current_port = -1;
		Simulation._inMission = true;
		this.resetMissionAreas();
		Simulation.Functions_inst.disableMissionObject();
		Simulation._boat.transform.position = new Vector3(2785f, 0.17f, -970f);
		Simulation._boat.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		Simulation._camera.transform.position = Simulation._boat.transform.TransformPoint(0f, 4f, -30f);
		Simulation._camera.transform.LookAt(Simulation._boat.transform.position);
		Cameras.SelectCamera(3);
		Simulation._player_time_remaining = 800;
		Simulation.Countdown_inst.startTimer();
		Simulation._boat.rigidbody.isKinematic = false;
	}

	public virtual void Dock_NoDestination()
	{
		// Unlike Dock_, it does not call teleportingTasks first; otherwise it runs the same
		// sequence with destination port 3 at another location.
		Simulation._boat.rigidbody.isKinematic = true;
		Simulation._destination_port = 3;
		Simulation._current_port = -1;
		Simulation._inMission = true;
		this.resetMissionAreas();
		Simulation.Functions_inst.disableMissionObject();
		Simulation._boat.transform.position = new Vector3(-544.18f, 0.17f, -581f);
		Simulation._boat.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		Simulation._camera.transform.position = Simulation._boat.transform.TransformPoint(0f, 4f, -30f);
		Simulation._camera.transform.LookAt(Simulation._boat.transform.position);
		Cameras.SelectCamera(3);
		Simulation._player_time_remaining = 800;
		Simulation.Countdown_inst.startTimer();
		Simulation._boat.rigidbody.isKinematic = false;
	}

	public virtual void resetMissionAreas()
	{
		// FindObjectsOfType only returns active loaded objects, so an inactive MissionController
		// keeps its mission_id; if none is found the loop does nothing.
		MissionController[] controllers = UnityEngine.Object.FindObjectsOfType(typeof(MissionController)) as MissionController[];
		int num = 0;
		int length = controllers.Length;
		while (num < length)
		{
			MissionController missionController = controllers[num];
			missionController.mission_id = -1;
			num++;
		}
	}

	public virtual void Main()
	{
	}
}
