/*
 * Spawns two NPC prefabs when an object tagged Boat enters this trigger, and tears them down after
 * it leaves. Start hides every child. getNPCs picks the NPCs, places their parents at spawn
 * points, and activates the path manager and all children. endNPCs waits until the boat is far
 * away, the game is paused or docking begins, then destroys the spawned copies and hides the
 * children again. npcsInstantiated carries the spawned objects from getNPCs to endNPCs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class NPCController : MonoBehaviour
{
	private MoveBoat moveBoat;
	private SteeringAgentComponent steerAgent;
	private List<GameObject> npcsInstantiated;
	public PathManagerComponent pathManager;
	public PathTerrainComponent myTerrainComponent;
	public GameObject[] NPCParents;
	public GameObject[] NPCs;
	public Transform[] spawnPoints;
	public float maxAllowedDistance = 200f;
	public bool dontRun = false;

	public virtual void  Start()
	{
		var children = transform.GetComponentsInChildren<Transform>();
		foreach (Transform child in children) {
			child.gameObject.active = false;
	        }
		// The loop above also deactivated this object, since GetComponentsInChildren returns its
		// own Transform as well, so this line turns it back on.
		gameObject.active = true;
		npcsInstantiated = new List<GameObject>();
	}

	public virtual void  OnTriggerEnter (Collider hit)
	{
		if (dontRun) {
			return;
	        }
		
		if (hit.gameObject.tag == "Boat") {
			getNPCs();
		}
	}

	public virtual void  getNPCs ()
	{
		var spawnOrder = new int[]{ 0, 1, 2, 3 };
		int len = NPCs.Length;
		// The loop below reads indexArray up to NPCs.Length - 1, so it must hold one entry per
		// NPC. Only the first two entries are spawned.
		int[] indexArray = RandFuncs.SampleRemove(len, len);
		for (int j = 0; j < 2; j++) {
			RandFuncs.Shuffle(spawnOrder);
			var npcPosition = NPCs[indexArray[j]].transform.position;
			
			// A spawn point is taken only if its squared distance from the NPC exceeds
			// maxAllowedDistance, so 200 means farther than about 14.1 units. Points are tried in
			// shuffled order, so spawnPoints needs at least four entries, and if none qualifies
			// the parent keeps its current position.
			if ((npcPosition - spawnPoints[spawnOrder[0]].position).sqrMagnitude > maxAllowedDistance) 
				NPCParents[j].transform.position = spawnPoints[spawnOrder[0]].position; 
			else if ((npcPosition - spawnPoints[spawnOrder[1]].position).sqrMagnitude > maxAllowedDistance)
				NPCParents[j].transform.position = spawnPoints[spawnOrder[1]].position;
			else if ((npcPosition - spawnPoints[spawnOrder[2]].position).sqrMagnitude > maxAllowedDistance) 
				NPCParents[j].transform.position = spawnPoints[spawnOrder[2]].position; 
			else if ((npcPosition - spawnPoints[spawnOrder[3]].position).sqrMagnitude > maxAllowedDistance) 
				NPCParents[j].transform.position = spawnPoints[spawnOrder[3]].position;
			var npc = Instantiate(NPCs[indexArray[j]], NPCParents[j].transform.position, Quaternion.identity) as GameObject;
			npcsInstantiated.Add(npc);
			npc.transform.parent = NPCParents[j].transform;
		}
		
		// NPC templates that were not picked are deactivated in the scene.
		for (int i = 2; i < NPCs.Length; i++) {
			NPCs[indexArray[i]].active = false;
		}
		
		pathManager.m_pathTerrainComponent = myTerrainComponent;
		pathManager.gameObject.active = true;
		gameObject.SetActiveRecursively(true);
	}

	public virtual void  OnTriggerExit (Collider hit)
	{
		if (dontRun) {
			return;
	        }
		
		if (hit.gameObject.tag == "Boat") {
			StartCoroutine(endNPCs());
		}
	}

	public virtual IEnumerator endNPCs ()
	{
		pathManager.gameObject.active = false;
		while (true) {
			if (Pause._IsGamePaused) {
				break;
			}
			// SqrDistance is squared, so 30 * 30 means the boat is more than 30 units from this
			// collider's bounding box.
			if (this.collider.bounds.SqrDistance(Simulation._boat.transform.position) > (30 * 30)) {
				break;
			}
			if (Simulation._mode_docking) {
				break;
			} else {	
				yield return new WaitForSeconds(2);
			}
		}
		for (int i = 0; i < npcsInstantiated.Count; i++) {	
			npcsInstantiated[i].transform.parent = null;
			Destroy(npcsInstantiated[i]);
		}
		npcsInstantiated.Clear();
		
		var children = transform.GetComponentsInChildren<Transform>();
		foreach (Transform child in children) {
			child.gameObject.active = false;
	                }
	}
}
