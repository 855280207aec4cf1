/*
 * Moves the player's boat to the nearest shipyard spawn point and charges for it. GoNearestYard is
 * a coroutine: it hides the GUI, freezes boat and camera physics while teleporting, waits two
 * seconds, then applies a random reputation loss, restores physics, sets the player damage value,
 * fades out and, after two more seconds, forces a checkpoint check.
 */
using UnityEngine;
using System.Collections;

public class PortServiceAreaController : MonoBehaviour
{
	// Spawn points
	public Transform[] shippyard_spawn;
	public AudioClip serviceSound;
	private Transform pos;


	public virtual IEnumerator GoNearestYard()
	{
		
		// hide GUI
		Simulation.Functions_inst.teleportingTasks();
	
		
		// Search for nearest shippyard
		float dist1 = Vector3.Distance(Simulation._boat.transform.position, shippyard_spawn[0].position);
		pos = shippyard_spawn[0];

		for (int i = 1; i < shippyard_spawn.Length; i++)
		{
			float dist2 = Vector3.Distance(Simulation._boat.transform.position, shippyard_spawn[i].position);
			if (dist2 < dist1)
			{
				dist1 = dist2;
				pos = shippyard_spawn[i];
			}
		}

		// Spawn there üfor mending and so forth
		Simulation._boat.rigidbody.isKinematic = true;
		Simulation._camera.rigidbody.isKinematic = true;
		Simulation._boat.rigidbody.useGravity = false;

		Vector3 spawnPosition = pos.position;
		spawnPosition.y = 0;
		// The flattened height is written back into the spawn transform itself, so that point
		// stays at y 0 for later calls.
		pos.position = spawnPosition;
		Simulation._boat.transform.position = pos.position;
		Simulation._boat.transform.rotation = pos.rotation;
		if (Simulation._boat_type == Simulation.BoatType.SAILBOAT) // Puckel
		{
			Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.bringSailsDown());
			Simulation.Functions_inst.setControls();
		}
		// The local offset puts the camera 4 units up and 30 behind the boat, then turns it toward
		// the boat.
		Simulation._camera.transform.position = Simulation._boat.transform.TransformPoint(0, 4, -30);
		Simulation._camera.transform.LookAt(Simulation._boat.transform.position);

		Simulation.Functions_inst.PlayAudioClip(serviceSound, Vector3.zero, 0.3f);

		yield return new WaitForSeconds(2);

		// Set a some reputation damage 
		Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.playerReputation(Random.Range(-30, -44)));

		Simulation._boat.rigidbody.isKinematic = false;
		Simulation._camera.rigidbody.isKinematic = false;
		Simulation._boat.rigidbody.useGravity = true;

		Simulation._player_damage = -547;
		
		
		Simulation.Fader_inst.StartCoroutine(Simulation.Fader_inst.FadeOutStart());
		
		
		yield return new WaitForSeconds(2); // wait a little that the animations are continued
		
		Simulation.HUDTop_inst.StartCoroutine(Simulation.HUDTop_inst.checkpointCheck_Force());
		
	}
}
