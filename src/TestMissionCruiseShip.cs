/*
 * Moves the boat to a fixed point, sets both port fields to 2 and the time to 800, starts the
 * countdown, then gives MissionArea1 mission id 1.
 */
using System;
using UnityEngine;

[Serializable]
public class TestMissionCruiseShip : MonoBehaviour
{
	private MissionController m_controller;

	public virtual void Start()
	{
		Simulation._boat.transform.position = new Vector3(-560f, 0f, -1662f);
		Simulation._destination_port = 2;
		Simulation._current_port = 2;
		Simulation._player_time_remaining = 800;
		Simulation.Countdown_inst.startTimer();
		this.m_controller = GameObject.Find("MissionArea1").GetComponent<MissionController>();
		this.m_controller.mission_id = 1;
	}

	public virtual void Main()
	{
	}
}
