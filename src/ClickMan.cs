/*
 * Makes a clickable passenger in port mode. Clicking it selects it, points the follow camera at
 * its parent and opens the passenger HUD with this passenger's int list. The list is filled by
 * initInfo on the first selection, and slot 0 also serves as the state flag that OnMouseUp reads.
 * A shared counter in Simulation sometimes turns a passenger seen for the first time into a
 * treasure reveal instead of a booking.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ClickMan : MonoBehaviour
{

	/// <summary>
	/// Slot 0 is 0 until the data is generated, 1 to 3 once initInfo has run, and 999 after this
	/// passenger revealed treasure; the later slots exist only after initInfo.
	/// </summary>
	public List<int> _charData;

	// Use this for initialization
	public virtual void Start()
	{
		_charData = new List<int>();
		_charData.Add(0);
		renderer.enabled = false;
	}

	public virtual void OnMouseUp()
	{
		if (!Simulation._mode_port)
		{
			return;
		}
		if (Simulation.BIDPassenger_inst.currentTab == Tab1.BookingSelect)
		{
			return;
		}
		if (Simulation.BIDOther_inst.currentTab == Tab3.Treasure)
		{
			return;
		}
		// A hidden renderer marks the passenger that is already selected, so clicking it while
		// hidden only makes its collider a trigger.
		if (!renderer.enabled)
		{
			collider.isTrigger = true;
		}
		else
		{
			collider.isTrigger = false;
			Simulation._click_snd.GetComponent<AudioSource>().Play();
			if (Simulation._selectedPassenger != gameObject)
			{
				Simulation._selectedPassenger = gameObject;
				Cameras.SelectCamera(7);
				Simulation._camera_inner.fieldOfView = 70;
				Simulation._selectedCameraPos.GetComponent<AudioSource>().minDistance = 100f;
				CameraFollowCharacter.cameraTarget = transform.parent;
				// Every character-tagged object is shown first and then this one is hidden, so
				// only the new selection ends up hidden.
				GameObject[] characters = GameObject.FindGameObjectsWithTag("character");
				int i = 0;
				for (int length = characters.Length; i < length; i++)
				{
					characters[i].renderer.enabled = true;
				}
				renderer.enabled = false;
				if (_charData[0] == 999)
				{
					Simulation.BIDPassenger_inst.closeHUD();
					return;
				}
				// The counter goes down only for a passenger seen for the first time; clicking a
				// known passenger again does not move it.
				if (_charData[0] == 0)
				{
					Simulation._treasureTimes--;
				}
				// Example: the counter is at 1 and this click brings it to 0, with no treasure
				// placed and tutorial mode off. The selection is cleared, the treasure panel
				// opens, the counter resets to 5..10 and slot 0 becomes 999, so later clicks only
				// close the HUD.
				if (Simulation._treasurePosition == Vector3.zero && Simulation._treasureTimes <= 0 && _charData[0] == 0 && !Simulation._tutorial_mode)
				{
					Simulation._selectedPassenger = null;
					Simulation.BIDOther_inst.gameObject.active = true;
					Simulation.BIDOther_inst.StartCoroutine_Auto(Simulation.BIDOther_inst.showTreasure());
					Simulation._treasureTimes = UnityEngine.Random.Range(5, 11);
					_charData[0] = 999;
					return;
				}
				Simulation.Functions_inst.Message_Help_Or_Tutorial("a", StartGame.str_tutorial_A, StartGame.str_tutorial_A);
				if (Simulation.Messages_inst._tut_phase_4)
				{
					Simulation.Functions_inst.StartCoroutine_Auto(Simulation.Functions_inst.Message_Tutorial(StartGame.str_tutorial_tut10, 5f));
					Simulation.Messages_inst._tut_phase_4 = false;
				}
				if (_charData[0] == 0)
				{
					initInfo();
				}
				if (!Simulation.BIDPassenger_inst.gameObject.active)
				{
					Simulation.BIDPassenger_inst.gameObject.active = true;
				}
				Simulation.BIDPassenger_inst.showInfo(_charData);
			}
			else
			{
				Simulation.BIDPassenger_inst.closeHUD();
			}
		}
	}

	public virtual void initInfo()
	{
		// Int Random.Range leaves out its upper bound, so the kind is 1 to 3 and the third entry
		// added below is 150 to 419.
		_charData[0] = UnityEngine.Random.Range(1, 4);
		float maxDistance = 2500f;
		if (Simulation._boat_type > 1)
		{
			maxDistance = 3200f;
		}
		int destination;
		// Draws again until the port is within range of the current port and is not that port;
		// boat types above 1 widen the range to 3200.
		while (true)
		{
			destination = UnityEngine.Random.Range(0, Simulation._totalPorts);
			if (!(Vector2.Distance(Simulation._portsPosition[Simulation._current_port], Simulation._portsPosition[destination]) >= maxDistance))
			{
				if (destination != Simulation._current_port)
				{
					break;
				}
			}
		}
		// After these adds the list holds seven entries: kind, destination port, a value from 150
		// to 419, and three values from -300 to 299.
		_charData.Add(destination);
		_charData.Add(UnityEngine.Random.Range(150, 420));
		_charData.Add(UnityEngine.Random.Range(-300, 300));
		_charData.Add(UnityEngine.Random.Range(-300, 300));
		_charData.Add(UnityEngine.Random.Range(-300, 300));
	}

	public virtual void Main()
	{
	}
}
