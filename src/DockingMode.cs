/*
 * Moves the shared Simulation state between sailing and being docked at Simulation._selectedDock.
 * buttonAnchorOn is a coroutine: it stops the boat, enters docking mode, brings up the port camera
 * and records the current camera index, then after one frame moves the dock to the "Kavos" layer
 * and shows a message. buttonAnchorCancel and buttonAnchorOff both undo docking by restoring speed
 * and drag from MoveBoat, re-enabling the parking zone, destroying ropes and resetting dock
 * children. buttonAnchorOff also returns the boat to physics, hides passenger GUI and characters,
 * and reselects the saved camera.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DockingMode : MonoBehaviour
{
	/// <summary>
	/// Written only by buttonAnchorOn and read by buttonAnchorOff; the default 0 makes
	/// buttonAnchorOff fall back to camera 3.
	/// </summary>
	private int _oldCamera;

	/// <summary>
	/// An iterator, so it must be run with StartCoroutine; calling it directly executes none of its
	/// body.
	/// </summary>
	public	IEnumerator	buttonAnchorOn()
	{
		Debug.Log("buttonAnchorOn");

		Simulation._b_anchor		= 2;					// stop motion
		Simulation._mode_docking	= true;					// enable port interactions
		Simulation._mode_sailing	= false;				// disable sailing keys, go to docking mode

		// Only sailboats also get _target_speed zeroed; other boat types rely on _b_anchor alone
		// to stop.
		if (Simulation._boat_type == Simulation.BoatType.SAILBOAT)						// bring sails down
		{
			Simulation.Functions_inst.StartCoroutine_Auto(Simulation.Functions_inst.bringSailsDown());
			Simulation._target_speed = 0;
		}

		Simulation._camera_inner.camera.depth		= 1;	// enable port camera
		Simulation.Functions_inst.setControls();

		_oldCamera 	= Simulation._cameraIndex;				// save current rope camera
		yield return null;									// adjust this to enable lights or other last minute stuff

		// Setting the layer on the root does not change its children, hence the loop over every
		// Transform below it.
		Simulation._selectedDock.layer	= LayerMask.NameToLayer("Kavos");
		Transform[] children	= Simulation._selectedDock.GetComponentsInChildren<Transform>();
		foreach (Transform t in children)					// switch also all child layers
			t.gameObject.layer			= LayerMask.NameToLayer("Kavos");

		// The tutorial step is shown only on the first anchoring; clearing the flag makes later
		// anchorings show help "8" instead.
		if (Simulation.Messages_inst._tut_phase_1)
		{
			Simulation.Functions_inst.StartCoroutine_Auto(Simulation.Functions_inst.Message_Tutorial(StartGame.str_tutorial_tut5, 1.0f));
			Simulation.Messages_inst._tut_phase_1 = false;
		}
		else
			Simulation.Functions_inst.Message_Help("8", StartGame.str_tutorial_8);

		// Requires a direct child named "anchor" carrying AnchorScript; if either is absent, this
		// line throws.
		Simulation._selectedDock.transform.Find("anchor").GetComponent<AnchorScript>().disableLabel();
	}

	/// <summary>
	/// Unlike buttonAnchorOff, this leaves the boat's physics components and the selected camera as
	/// they are.
	/// </summary>
	public void 	buttonAnchorCancel()
	 {
		 Debug.Log(Time.time + " buttonAnchorCancel");
		 
		Simulation._b_anchor		= 1;								// mooring but moving
		if (Simulation._boat_type == Simulation.BoatType.SAILBOAT)
		{
			Simulation.Functions_inst.StartCoroutine_Auto(Simulation.Functions_inst.bringSailsUp());
			Simulation.Functions_inst.setSailingMode();					// re-enable sailing keys
		}
		else
		{
			Simulation.Functions_inst.setControls();					// re-enable sailing keys
		}
		Simulation._camera_inner.camera.depth			= -1;			// disable port camera

		// Copies the boat's own b_MaxSpeed and b_DragForce back into the shared values the rest of
		// the simulation reads.
		MoveBoat b	= Simulation._boat.GetComponent<MoveBoat>();
		Simulation._max_speed							= b.b_MaxSpeed;	// restore boat to previous speed
		Simulation._drag_force							= b.b_DragForce;

		Simulation._parkingZone.active					= true;			// Restore dock as available to dock on
		Simulation._parkingZone.renderer.enabled		= true;			// Make sure to remove anchor	
		Simulation._parkingZone.renderer.material.color	= new Color(0.5f, 0.5f, 0.5f, 1.0f);

		// Every object tagged "ropeLink" must carry Rope2; its rope is torn down before the object
		// itself is destroyed.
		GameObject[] PassObjects	= GameObject.FindGameObjectsWithTag("ropeLink");
		foreach (GameObject pobj in PassObjects)
		{
			Rope2 x					= pobj.GetComponent<Rope2>();
			x.DestroyRope();
			Destroy(pobj);
		}

		// Dock sound replaces the port music only when the dock has its own AudioSource.
		AudioSource dock_audio	= Simulation._selectedDock.GetComponent<AudioSource>();
		if (dock_audio != null)
		{
			dock_audio.Play();
			Simulation._port_music.GetComponent<AudioSource>().Stop();
		}

		Simulation._selectedDock.layer	= LayerMask.NameToLayer("Kavos");
		Transform[] children	= Simulation._selectedDock.transform.GetComponentsInChildren<Transform>();
		foreach (Transform t in children)
		{
			// DontRequireReceiver lets children without resetLabel, removeAnchor or removeKavos
			// handlers be skipped without an error.
			t.gameObject.BroadcastMessage("resetLabel", 1.0f, SendMessageOptions.DontRequireReceiver);
			t.gameObject.BroadcastMessage("removeAnchor", 1.0f, SendMessageOptions.DontRequireReceiver);
			t.gameObject.layer	= LayerMask.NameToLayer("Kavos");
			Destroy(t.gameObject.GetComponent<LineRenderer>());
			t.gameObject.BroadcastMessage("removeKavos", 1.0f, SendMessageOptions.DontRequireReceiver);
		}

		// The mode flags are cleared only after the dock has been reset.
		Simulation._mode_docking	= false;				// disable port interactions
		Simulation._mode_port		= false;
	}

	public void	buttonAnchorOff()
	{
		Debug.Log(Time.time + " buttonAnchorOff");
		Simulation._b_anchor		= 1;								// force m_PositionAnchor to re-calculate

		Simulation._mode_port		= false;
		Simulation._mode_docking	= false;

		Simulation._parkingZone.active					= true;			// Restore dock as available to dock on
		Simulation._parkingZone.renderer.enabled		= true;			// Make sure to remove anchor
		Simulation._parkingZone.renderer.material.color	= new Color(0.5f, 0.5f, 0.5f, 1.0f);

		// Hands the boat back from bobbing in place to driven movement: MoveBoat, non-kinematic
		// rigidbody, solid collider and constant force on, BobbingBoat off.
		Simulation._boat.GetComponent<MoveBoat>().enabled	= true;

		Simulation._boat.rigidbody.isKinematic	= false;
		Simulation._boat.collider.isTrigger		= false;

		Simulation._boat.GetComponent<BobbingBoat>().enabled	= false;

		Simulation._boat.constantForce.enabled	= true;

		MoveBoat b	= Simulation._boat.GetComponent<MoveBoat>();
		Simulation._max_speed							= b.b_MaxSpeed;
		Simulation._drag_force							= b.b_DragForce;

		Simulation._camera_inner.camera.depth			= -1;				// disable port camera
		Simulation.Functions_inst.setDockingMode();						// disable sailing keys
		
		// Clears the passenger GUI tab before hiding it, so it starts with no tab when next shown.
		Simulation.BIDPassenger_inst.currentTab			= Tab1.None;
		Simulation.BIDPassenger_inst.gameObject.active	= false;		// hide BID GUI

		// Each object tagged "character" must have a renderer, or this loop throws.
		GameObject[] players = GameObject.FindGameObjectsWithTag("character");	// hide any players
		foreach (GameObject item in players)
			item.renderer.enabled	= false; 
		
		GameObject[] PassObjects = GameObject.FindGameObjectsWithTag("ropeLink");
		foreach (GameObject pobj in PassObjects)
		{
			Rope2 x		= pobj.GetComponent<Rope2>();
			x.DestroyRope();
			Destroy(pobj);
		}

		AudioSource dock_audio	= Simulation._selectedDock.GetComponent<AudioSource>();
		if (dock_audio != null)
		{
			dock_audio.Play();
			Simulation._port_music.GetComponent<AudioSource>().Stop();
		}
		// Guarded because DockingSensor sets _selectedCameraPos to null when the boat leaves a
		// sensor.
		if (Simulation._selectedCameraPos != null)
			Simulation._selectedCameraPos.GetComponent<AudioSource>().minDistance	= 10.0f;	// restore sensor sounds

		// Detaches the camera from whatever it was parented to and lets its rigidbody simulate
		// again.
		Simulation._camera.transform.parent		= null;			// restore camera to rope
		Simulation._camera.rigidbody.isKinematic= false;
		// 0 means buttonAnchorOn never saved an index, so camera 3 is used.
		if (_oldCamera != 0)
			Cameras.SelectCamera(_oldCamera);
		else
			Cameras.SelectCamera(3);

		Simulation._selectedDock.layer			= LayerMask.NameToLayer("Kavos");
		Transform[] children	= Simulation._selectedDock.transform.GetComponentsInChildren<Transform>();
		foreach (Transform t in children)
		{
			t.gameObject.BroadcastMessage("resetLabel", 1.0f, SendMessageOptions.DontRequireReceiver);
			t.gameObject.BroadcastMessage("removeAnchor", 1.0f, SendMessageOptions.DontRequireReceiver);
			t.gameObject.layer	= LayerMask.NameToLayer("Kavos");
			Destroy(t.gameObject.GetComponent<LineRenderer>());
			t.gameObject.BroadcastMessage("removeKavos", 1.0f, SendMessageOptions.DontRequireReceiver);
		}
	}
}
