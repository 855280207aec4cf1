using UnityEngine;
using System.Collections;

/// <summary>
/// Trigger zone around a harbour; handles entry and exit and drives the port lights.
/// </summary>
[System.Serializable]
public class DockingSensor : MonoBehaviour
{
	public GameObject PortLights;
	
	public GameObject CamPosition;
	
    private GameObject boat;
    private object sailboat;
	
	private	bool LightsOn;

	public	void	Start()
	{
		if (PortLights != null) PortLights.SetActiveRecursively(false);		// disable the lights at start

		LightsOn	= false;
		// Throws in Start if CamPosition is not assigned in the inspector.
		CamPosition.active = false;
	}

	public	void   OnTriggerEnter(Collider hit)
	{
		// Ignored while in port mode, so docking inside the zone does not retrigger entry or exit.
		if (Simulation._mode_port) return;							// don't care - 07-26-2007 m_Buoys need to re-enabled collider after leaving the zone
		if (hit == null) return;
		if (hit.gameObject.tag != "Boat") return;					// don't allow break the law material

		if (Simulation._mode_buyBoat) return;						// disable interupts with dock guidance
		Debug.Log(Time.time + " ENTER SENSOR: " + gameObject.name);

		Simulation._disableSpawners		= true;
	
		// Started by name so StopAllCoroutines on exit ends it; each entry starts a new loop.
		StartCoroutine("SetPortLights", 1f);						// check every second
		
		AudioSource audio	= GetComponent<AudioSource>();
		if (audio != null) audio.Play();

		ParkingZone._secondsElapsed      = (int)Time.time;			//  Reset 10-second timer.

		// Guidance and the ding sound run only when not already docked.
		if (!Simulation._mode_docking)
		{
			Simulation._selectedCameraPos	= CamPosition;
			Simulation._b_anchor			= 1;					// allow scripts to determine dock conditions
			MoveBoat.collisionCount	= 0;							// reset collision count for guidance

			Simulation._ding_snd.GetComponent<AudioSource>().Play();

			Simulation.Functions_inst.Message_Help_Or_Tutorial("7", StartGame.str_tutorial_7, StartGame.str_tutorial_tut4);
		}
	}
	
   	/// <summary>
   	/// Leaving the zone resets port state and turns sailing back on.
   	/// </summary>
   	public	void   OnTriggerExit(Collider hit)
   	{
		if (Simulation._mode_port) return;
		if (hit == null) return;
		if (hit.gameObject.tag != "Boat") return;	// don't allow break the law material
	
		Debug.Log(Time.time + " EXIT SENSOR: " + gameObject.name);
		
		Simulation._disableSpawners		= false;		// allow classes to access the port/harbor information

		AudioSource audio	= GetComponent<AudioSource>();
		if (audio != null) audio.Stop();
			
		MoveBoat.collisionCount	= 0;			// reset collision count for guidance
		Simulation._b_anchor				= 0;				// no port activities
		// Entry selects a camera position only when not docked, so there may be none.
		if (Simulation._selectedCameraPos != null) Simulation._selectedCameraPos.active= false;
		Simulation._selectedCameraPos		= null;
		Simulation._mode_sailing			= true;

		// Stops the light-polling loop before turning the lights off, so it cannot switch them
		// back on.
		StopAllCoroutines();
		if (PortLights != null) PortLights.SetActiveRecursively(false);			// disable the lights
		LightsOn	= false;

		MoveBoat b		= Simulation._boat.GetComponent<MoveBoat>();
		Simulation._max_speed							= b.b_MaxSpeed;	// restore boat to previous speed
		Simulation._drag_force							= b.b_DragForce;

		if (Simulation._boat_type == Simulation.BoatType.SAILBOAT)
		{
			Simulation.Functions_inst.StartCoroutine_Auto(Simulation.Functions_inst.bringSailsUp());
			Simulation.Functions_inst.setSailingMode();					// re-enable sailing keys
		}

		if (Simulation._mode_docking == true)
		{
			Simulation._mode_docking	= false;						// disable port interactions
			Simulation._camera_inner.camera.depth  = -1;				// disable port camera
			Simulation.Functions_inst.setControls();					// disable sailing keys

			// Here the sensor's own children are reset, not those of the selected dock.
			Transform[] children	= transform.GetComponentsInChildren<Transform>();
			foreach (Transform t in children)							// without this, the helm buttons layer will be port and disable clicking of help buttons
			{
				t.gameObject.BroadcastMessage("resetLabel", 1.0f, SendMessageOptions.DontRequireReceiver);
				t.gameObject.BroadcastMessage("removeAnchor", 1.0f, SendMessageOptions.DontRequireReceiver);
				t.gameObject.BroadcastMessage("removeKavos", 1.0f, SendMessageOptions.DontRequireReceiver);
				t.gameObject.layer	= LayerMask.NameToLayer("Kavos");
				Destroy(t.gameObject.GetComponent<LineRenderer>());
			}

			Simulation.Functions_inst.Message_Help("b", StartGame.str_tutorial_B);
		}
	}
	
	/// <summary>
	/// Polls every waitTime seconds; lights are on before hour 5 or after hour 18, and are switched
	/// only when the state changes.
	/// </summary>
	public	IEnumerator	SetPortLights(float waitTime)
	{
		if (PortLights == null) yield break;
		while (true)				// endless loop
		{
			if (TimeOfDay._TimeOfDay_Hour < 5 || TimeOfDay._TimeOfDay_Hour > 18)
			{																		// nightime enable lights
				if (LightsOn == false)
				{
					PortLights.SetActiveRecursively(true);
					LightsOn	= true;
				}
			}
			else
			{																		// daytime disable lights
				if (LightsOn == true)
				{
					PortLights.SetActiveRecursively(false);
					LightsOn	= false;
				}
			}
			yield return new WaitForSeconds(waitTime);
		}
	}
}
