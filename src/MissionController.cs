/*
 * Starts a random mission when the player's boat enters this trigger. The start is blocked by
 * damage, an active treasure, mission or pirate mode, or under 50 time left. After a random wait
 * it draws a mission id; id 1 can only be drawn when the cruise ship is near. It then sets the
 * shared item count and task cost before enabling the mission object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;
[Serializable]
public class MissionController : MonoBehaviour {
	public int mission_id = -1;
	/// <summary>
	/// Mission 1 joins the draw only when the cruise ship is closer than this to the boat.
	/// </summary>
	private int distanceThreshold = 700;
	public virtual void OnTriggerEnter (Collider hit){
		if(hit.gameObject.layer == LayerMask.NameToLayer("MyBoat")){
		Debug.Log("@@" + Time.time + " MISSION ALERT. _mode_treasure=" + Simulation._mode_treasure + " _destination_port=" + Simulation._destination_port + " _inMission=" + Simulation._inMission + " _mode_pirate="+Simulation._mode_pirate +" time remains="+Simulation._player_time_remaining);
		if(Simulation._player_damage >= 0 || Simulation._mode_treasure || Simulation._inMission || Simulation._mode_pirate || Simulation._player_time_remaining < 50) return;
			Simulation._missionCollider = transform;
			// A re-entry during the wait restarts it, so one mission starts.
			StopCoroutine("getMissionDetails");
			StartCoroutine("getMissionDetails");
		}
	}

	public virtual IEnumerator getMissionDetails()
	{
		// Integer Range excludes its maximum, so the wait is 1 to 7 seconds.
		var waittime = Random.Range(1, 8);
		yield return new WaitForSeconds(waittime);
		var missions = new List<int>();
		missions.Add(0);
		missions.Add(2);
		missions.Add(3);
		var dist = Vector3.Distance(Simulation._cruiseShip.transform.position, Simulation._boat.transform.position);
		// Adding id 1 twice gives it 2 of 5 entries, a 40% chance, when the ship is near;
		// otherwise 0, 2 and 3 each have a third.
		if (dist < distanceThreshold) { missions.Add(1); missions.Add(1); }
		var id = Random.Range(0, missions.Count);
		startMission(missions[id]);
	}

	public virtual void startMission(int _id){
		
		// A mission_id set on this object replaces the drawn id; otherwise the first drawn id is
		// kept for later starts.
		if(mission_id == -1){
			Simulation._missionId = _id;
			mission_id = Simulation._missionId;
		} else Simulation._missionId = mission_id;
		
		Simulation._inMission=true;

		if(Simulation._missionId==1) {
			Simulation._missionItems=2;
			if(Simulation._bid_earnings == 0) Simulation._missionTaskCost=UnityEngine.Random.Range(30, 100);
			else Simulation._missionTaskCost=Mathf.CeilToInt(Simulation._bid_earnings*0.5f / Simulation._missionItems);
		} else if(Simulation._missionId==3) {
			Simulation._missionItems=0;
			Simulation._missionTaskCost=0;
		} else {
			// Three to five items, because the maximum is excluded.
			Simulation._missionItems=UnityEngine.Random.Range(3, 6);
			if(Simulation._bid_earnings == 0) Simulation._missionTaskCost=UnityEngine.Random.Range(30, 100);
			else Simulation._missionTaskCost=Mathf.CeilToInt(Simulation._bid_earnings*0.5f / Simulation._missionItems);
		}


		Simulation.Functions_inst.enableMissionObject();
	}

	public virtual void Main() {}
}
