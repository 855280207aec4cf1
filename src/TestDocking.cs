/*
 * Sets both the destination and the current port to 5 and the time to 800, then starts the
 * countdown.
 */
using System;
using UnityEngine;

[Serializable]
public class TestDocking : MonoBehaviour
{
	public virtual void Start()
	{
		Simulation._destination_port = 5;
		Simulation._current_port = 5;
		Simulation._player_time_remaining = 800;
		Simulation.Countdown_inst.startTimer();
	}

	public virtual void Main()
	{
	}
}
