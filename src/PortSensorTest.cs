/*
 * Sets up and clears one dock's harbour scene around the player's boat. Entering the trigger fills
 * it with NPC boats, tourists and labels and writes the port's state into Simulation's shared
 * static fields; leaving clears them again. Start hides the Props markers and the label.
 * OnTriggerEnter waits a frame and then runs the set-up steps, and OnTriggerExit reverses them,
 * with the placed flag keeping repeated events from running either side twice. Spawning and
 * removal run as coroutines that create or destroy one object per frame, and boatsInstantiated and
 * touristsInstantiated carry the spawned objects from one to the other.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class PortSensorTest : MonoBehaviour
{

	public int portNo;
	public GameObject parkingLabel;

	/// <summary>
	/// Marker transforms for boat positions. One becomes the player's parking zone and every other
	/// one gets an NPC boat.
	/// </summary>
	public Transform[] Props;
	/// <summary>
	/// Tourist spawn points. Each object's name (spawn1 to spawn5) selects the animation list for
	/// the tourist placed there.
	/// </summary>
	public Transform[] spotsPrefabs;

	int PropsCount;
	List<GameObject> boatsInstantiated;
	List<GameObject> touristsInstantiated;

	int noOfTourists;
	GameObject touristPrefab;
	/// <summary>
	/// True between a handled enter and the matching exit, so neither handler runs its steps twice
	/// in a row.
	/// </summary>
	bool placed;

	// Use this for initialization
	public virtual void Start()
	{
		PropsCount = Props.Length;
		foreach (Transform Prop in Props)
		{
			// Props only mark positions, so their renderers stay hidden.
			Prop.renderer.enabled = false;
		}
		placed = false;
		enableKavous(false);
		var t = parkingLabel.GetComponentInChildren<TextMesh>();
		t.text = Simulation._ports[portNo];
		parkingLabel.SetActiveRecursively(false);
		boatsInstantiated = new List<GameObject>();
		touristsInstantiated = new List<GameObject>();


	}

	public virtual IEnumerator OnTriggerEnter(Collider hit)
	{
		if (hit == null)
			yield break;
		if (hit.gameObject.tag != "Boat")
			yield break;
		if (Simulation._mode_port)
			yield break;
		if (Simulation._mode_buyBoat)
			yield break;
		// The set-up is deferred by one frame, and the placed check runs after that wait.
		yield return null;
		if (!placed)
		{
			Simulation._current_port = portNo;
			Simulation._selectedDock = transform.parent.gameObject;
			Simulation._parkingZone.active = true;
			Simulation._parkingZone.renderer.enabled = true;
			Simulation._parkingZone.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 1f);
			// StartCoroutine runs the boat coroutine up to its first yield at once, so the parking
			// zone and label are moved before the calls below.
			StartCoroutine("randomPlaceBoats");
			// This must run before randomPlaceTourists starts, since that coroutine reads
			// noOfTourists right away.
			determineTouristsAndReputation();
			StartCoroutine("randomPlaceTourists");
			otherTownsReputation();
			enableKavous(true);
			parkingLabel.SetActiveRecursively(true);
			setBidders();
			Simulation.Functions_inst.Message_Help_Always(Simulation._ports[portNo] + StartGame.str_tutorial_AlwaysF);
			if (Simulation._destination_port == -1)
			{
				Simulation.Functions_inst.Message_Help("6", StartGame.str_tutorial_6);
			}
			else
				Simulation.Functions_inst.Message_Help("k", StartGame.str_tutorial_K);
			placed = true;
			Debug.Log("ENTER PORT: " + portNo);
		}


	}
	public virtual void OnTriggerExit(Collider hit)
	{
		if (hit.gameObject.tag != "Boat")
			return;
		if (Simulation._mode_port)
			return;
		if (placed)
		{
			Simulation._current_port = -1;
			Simulation._selectedDock = null;
			Simulation._parkingZone.active = false;
			parkingLabel.SetActiveRecursively(false);
			// Spawning still under way stops first, so it adds nothing after the removal.
			StopCoroutine("randomPlaceBoats");
			StopCoroutine("randomPlaceTourists");
			// Removal runs as coroutines that destroy one object per frame.
			StartCoroutine_Auto(removeBoats());
			StartCoroutine_Auto(removeTourists());
			enableKavous(false);
			placed = false;
			Debug.Log("EXIT PORT: " + portNo);
		}
	}
	public virtual void enableParkingLabel()
	{
		parkingLabel.SetActiveRecursively(true);
		if (Simulation._destination_port == portNo)
		{
			parkingLabel.GetComponent<SelfRotateLabel>().enabled = false;
			parkingLabel.GetComponent<SelfPingPongLabel>().enabled = true;
		}
		else
		{
			parkingLabel.GetComponent<SelfRotateLabel>().enabled = true;
			parkingLabel.GetComponent<SelfPingPongLabel>().enabled = false;
		}
	}
	/// <summary>
	/// Shows or hides every child of this object's parent whose name contains "kavos", including
	/// this object if its own name matches.
	/// </summary>
	public virtual void enableKavous(bool ind)
	{
		foreach (Transform tr in transform.parent)
		{
			if (tr.gameObject.name.IndexOf("kavos") == -1)
				continue;
			if (ind)
			{
				tr.gameObject.active = true;
				continue;
			}
			tr.gameObject.active = false;
		}
	}

	public virtual void setBidders()
	{
		// Picks three distinct ints in 0..8 (the int Random.Range excludes its upper bound) by
		// redrawing duplicates. For example, draws 4, 4, 7 become 4, then a redraw such as 1, then
		// 7.
		Simulation._bidders = new List<int>();
		Simulation._bidders.Add(Random.Range(0, 9));
		Simulation._bidders.Add(Random.Range(0, 9));
		while (Simulation._bidders[1] == Simulation._bidders[0])
			Simulation._bidders[1] = Random.Range(0, 9);
		Simulation._bidders.Add(Random.Range(0, 9));
		while (Simulation._bidders[2] == Simulation._bidders[0] || Simulation._bidders[2] == Simulation._bidders[1])
			Simulation._bidders[2] = Random.Range(0, 9);

	}
	public virtual IEnumerator randomPlaceBoats()
	{
		// This is a circular walk over Props. The random start marker hosts the parking zone, and
		// the loop visits every other index once, wrapping at PropsCount. With 4 props and a start
		// of 2, boats go to 3, 0 and 1; with one prop, no boat is spawned.
		int sampleBoatsIndex = Random.Range(0, PropsCount);
		int counterBoatsIndex = sampleBoatsIndex;
		GameObject _NPCboat = null;
		Simulation._parkingZone.transform.position = Props[counterBoatsIndex].position;
		Simulation._parkingZone.transform.rotation = Props[counterBoatsIndex].rotation;
		parkingLabel.transform.position = Simulation._parkingZone.transform.position;
		Vector3 labelPos = parkingLabel.transform.position;
		// Only the label's height is fixed; x and z follow the parking zone.
		labelPos.y = 26;
		parkingLabel.transform.position = labelPos;
		yield return null;
		counterBoatsIndex++;
		if (counterBoatsIndex == PropsCount)
			counterBoatsIndex = 0;
		while (counterBoatsIndex != sampleBoatsIndex)
		{
			int boatTypeRand = Random.Range(0, Simulation._boatPrefabs.Length);
			// The prefab is loaded by name from Resources/NPCBoats, chosen uniformly from
			// Simulation._boatPrefabs.
			_NPCboat = Instantiate(Resources.Load("NPCBoats/" + Simulation._boatPrefabs[boatTypeRand]), Props[counterBoatsIndex].position, Props[counterBoatsIndex].rotation) as GameObject;
			boatsInstantiated.Add(_NPCboat);
			setNPCBoat(_NPCboat);
			yield return null;


			counterBoatsIndex++;
			if (counterBoatsIndex == PropsCount)
				counterBoatsIndex = 0;
		}
	}
	public virtual void determineTouristsAndReputation()
	{
		// Fixed at 7 for every visit, and randomPlaceTourists spawns this many.
		noOfTourists = 7;
	}
	public virtual IEnumerator randomPlaceTourists()
	{
		string animName = null;
		Debug.Log("noOfTourists=" + noOfTourists);
		// Entry i pairs a tourist prefab index with a spot index, each drawn by
		// RandFuncs.SampleRemove from the length of its array.
		int[] numTourists = RandFuncs.SampleRemove(Simulation._touristPrefabs.Length, noOfTourists);
		int[] numSpots = RandFuncs.SampleRemove(spotsPrefabs.Length, noOfTourists);
		for (int i = 0; i < noOfTourists; i++)
		{
			touristPrefab = Instantiate(Resources.Load("Characters/" + Simulation._touristPrefabs[numTourists[i]]), spotsPrefabs[numSpots[i]].position, spotsPrefabs[numSpots[i]].rotation) as GameObject;//kapoi tourist
			touristPrefab.GetComponentInChildren<SelfRotateLabel>().enabled = true;
			touristPrefab.GetComponentInChildren<ClickMan>().enabled = true;
			string spawn_name = spotsPrefabs[numSpots[i]].gameObject.name;

			// The spot's object name picks the animation list. The upper bound of Random.Range is
			// exclusive, so any entry of each list can be chosen.
			if (spawn_name == "spawn1")
				animName = Simulation._spotsAnimation1[Random.Range(0, Simulation._spotsAnimation1.Length)];
			else if (spawn_name == "spawn2")
				animName = Simulation._spotsAnimation2[Random.Range(0, Simulation._spotsAnimation2.Length)];
			else if (spawn_name == "spawn3")
				animName = Simulation._spotsAnimation3[Random.Range(0, Simulation._spotsAnimation3.Length)];
			else if (spawn_name == "spawn5")
				animName = Simulation._spotsAnimation5[Random.Range(0, Simulation._spotsAnimation5.Length)];
			else if (spawn_name == "spawn4")
			{
				animName = Simulation._spotsAnimation4[Random.Range(0, Simulation._spotsAnimation4.Length)];
				// Tourists at spawn4 are parented to the spot and have HumanPath enabled, so they
				// move with that transform. At other spots they stay where they were placed.
				touristPrefab.transform.parent = spotsPrefabs[numSpots[i]];
				touristPrefab.GetComponent<HumanPath>().enabled = true;
			}
			// If the spot name matches none of the five, animName keeps the previous tourist's
			// choice, or null for the first tourist.
			touristPrefab.GetComponentInChildren<Animation>().Play(animName, PlayMode.StopAll);
			touristsInstantiated.Add(touristPrefab);
			yield return null;
		}
	}
	public virtual void otherTownsReputation()
	{
		for (int i = 0; i < Simulation._portsReputation.Length; i++)
		{
			if (i != portNo)
			{
				// Random.Range(-1, 4) yields -1 to 3, and only -1, 0 and 1 are applied. Each other
				// port therefore drops by one with chance 1/5, rises by one with chance 1/5, and
				// otherwise stays the same, then is clamped to 0..10.
				int howMuch = Random.Range(-1, 4);
				if (howMuch < 2)
				{
					Simulation._portsReputation[i] += howMuch;
					Simulation._portsReputation[i] = Mathf.Clamp(Simulation._portsReputation[i], 0, 10);
				}
			}
		}
	}
	public virtual IEnumerator removeBoats()
	{
		// Only the boats listed when the removal starts; a new visit appends its own while this runs.
		for (int i = 0, count = boatsInstantiated.Count; i < count; i++)
		{
			// Entries already destroyed elsewhere compare equal to null under Unity's object
			// equality and are skipped without waiting a frame.
			if (boatsInstantiated[i] == null)
			{
				continue;
			}
			Destroy(boatsInstantiated[i]);
			yield return null;
		}
	}
	public virtual IEnumerator removeTourists()
	{
		for (int i = 0, count = touristsInstantiated.Count; i < count; i++)
		{
			if (touristsInstantiated[i] == null)
			{
				continue;
			}
			Destroy(touristsInstantiated[i]);
			yield return null;
		}
	}
	public virtual void setNPCBoat(GameObject _npcboat)
	{
		// Every NPC boat floats without gravity and keeps its height through the Y position
		// freeze.
		_npcboat.rigidbody.useGravity = false;
		_npcboat.rigidbody.mass = 3000;
		_npcboat.transform.rigidbody.constraints = RigidbodyConstraints.FreezePositionY;

		// Boats without a ConstantForce only get bobbing. Boats with one have their controls,
		// sounds and effects switched off below.
		if (_npcboat.constantForce == null)
			_npcboat.GetComponent<BobbingBoat>().enabled = true;
		else
		{
			_npcboat.tag = "NPC";
			_npcboat.layer = 20;
			_npcboat.constantForce.enabled = false;
			int boatType = _npcboat.GetComponent<BoatValues>().boatType;
			_npcboat.GetComponent<MoveBoat>().enabled = false;
			_npcboat.GetComponent<Map>().enabled = false;
			_npcboat.GetComponent<SelfRotate>().enabled = false;
			_npcboat.GetComponent<BobbingBoat>().enabled = true;
			// The boat is lowered by 0.4. A type 1 boat is lowered another 0.5 below, 0.9 in
			// total, and its mass goes up from 3000 to 5000.
			float loweredY = _npcboat.transform.position.y - 0.4f;
			Vector3 pos = _npcboat.transform.position;
			pos.y = loweredY;
			_npcboat.transform.position = pos;
			AudioSource[] _audios = _npcboat.GetComponentsInChildren<AudioSource>();
			foreach (AudioSource _audio in _audios)
			{
				_audio.enabled = false;
			}
			if (boatType == 1)
			{
				_npcboat.rigidbody.mass = 5000;
				loweredY = _npcboat.transform.position.y - 0.5f;
				pos = _npcboat.transform.position;
				pos.y = loweredY;
				_npcboat.transform.position = pos;
				// Type 1 hides BackSail and FrontSail and shows the MazemenoBack and MazemenoFront
				// meshes instead.
				_npcboat.transform.Find("MainSail/BackSail").renderer.enabled = false;
				_npcboat.transform.Find("FrontSail").renderer.enabled = false;
				_npcboat.transform.Find("MazemenoBack").renderer.enabled = true;
				_npcboat.transform.Find("MazemenoFront").renderer.enabled = true;
				_npcboat.GetComponent<Sailboat>().enabled = false;
			}
			if (boatType == 2)
			{
				_npcboat.transform.Find("SternParticleEmitterLeft-Powerboat").gameObject.active = false;
				_npcboat.transform.Find("SternParticleEmitterRight-PowerBoat").gameObject.active = false;
			}
		}
	}
}
