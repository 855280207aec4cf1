/*
 * Sets up a pirate chase when enabled. Each actor gets a pirate character spawned at its
 * SpawnPoint child and a top speed near the player's boat speed. It is then moved to one of four
 * shuffled spawn points lying farther than maxAllowedDistance from the boat. Afterwards a two
 * second camera preview follows the last character spawned.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PirateDetails : MonoBehaviour
{
	[NonSerialized]
	private BoatValues boatValues;

	[NonSerialized]
	private SteeringAgentComponent steerAgent;

	public GameObject[] Actors;

	public Transform[] spawnPoints;

	public float maxAllowedDistance;

	[NonSerialized]
	private GameObject Character;

	public GameObject pirateCharacter;

	public PirateDetails()
	{
		maxAllowedDistance = 200f;
	}

	public virtual void OnEnable()
	{
		// The size of 4 must match spawnPoints; spawnIndex wraps after 3.
		int[] spawnOrder = new int[4] { 0, 1, 2, 3 };
		RandFuncs.Shuffle(spawnOrder);
		int spawnIndex = 0;
		for (int i = 0; i < Actors.Length; i++)
		{
			GameObject actor = Actors[i];
			Transform actorSpawn = actor.transform.Find("SpawnPoint");
			Character = UnityEngine.Object.Instantiate(pirateCharacter, actorSpawn.position, actorSpawn.rotation) as GameObject;
			Character.transform.parent = actor.transform;
			boatValues = Simulation._boat.GetComponent<BoatValues>();
			steerAgent = actor.GetComponent<SteeringAgentComponent>();
			// Sailboats get a top speed from 0.5 below to 0.2 above the boat's speed, other boats
			// 0.3 either way.
			if (Simulation._boat_type == Simulation.BoatType.SAILBOAT)
			{
				steerAgent.m_maxSpeed = boatValues.boat_velocity + UnityEngine.Random.Range(-0.5f, 0.2f);
			}
			else
			{
				steerAgent.m_maxSpeed = boatValues.boat_velocity + UnityEngine.Random.Range(-0.3f, 0.3f);
			}
			Vector3 position = Simulation._boat.transform.position;
			// At least one of the four points must lie beyond maxAllowedDistance, or this loop
			// keeps cycling. Example: with order {2,0,3,1}, if point 2 is too close the index
			// moves on to point 0, the actor is placed there, and the next actor starts its search
			// from point 3.
			while (Vector3.Distance(position, spawnPoints[spawnOrder[spawnIndex]].position) <= maxAllowedDistance)
			{
				spawnIndex++;
				if (spawnIndex > 3)
				{
					spawnIndex = 0;
				}
			}
			Actors[i].transform.position = spawnPoints[spawnOrder[spawnIndex]].position;
			spawnIndex++;
			if (spawnIndex > 3)
			{
				spawnIndex = 0;
			}
		}
		StartCoroutine(showCameraPreview());
	}

	public virtual IEnumerator showCameraPreview()
	{
		Simulation._mode_preview = true;
		Simulation._camera_inner.depth = 0f;
		int cameraIndex = Simulation._cameraIndex;
		Cameras.SelectCamera(8);
		Simulation._camera.GetComponent<CameraPreview>().StartCoroutine(Simulation._camera.GetComponent<CameraPreview>().showPirate(Character));
		yield return new WaitForSeconds(2f);
		Simulation._cameraIndex = cameraIndex;
	}

	public virtual void Main()
	{
	}
}
