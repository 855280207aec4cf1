/*
 * Reads Simulation._mode_port at an interval picked once at start, deactivating every listed
 * spawner object while it is set and reactivating them when it clears. The disabled field stops
 * repeated polls from reapplying the same state.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class SpawnersCheck : MonoBehaviour {
	
	public Transform[] spawners;
	private bool disabled;

	public SpawnersCheck() {}
	public virtual void Start() {
		disabled = false;
		// Random interval between 2.0 and 2.6 seconds, fixed for this instance; e.g. 2.3 gives
		// checks at 2.3, 4.6 and 6.9 seconds.
		float val = Random.Range(2.0f, 2.6f);
		StartCoroutine("checkSpawners", val);
	}

	public virtual IEnumerator checkSpawners(float waitTime) {

		while (true) {
			yield return new WaitForSeconds(waitTime);
			if (Simulation._mode_port)
				disableSpawners();
			else
				enableSpawners();
		}
	}

	public virtual void disableSpawners() {
		if (disabled) return;
		for (int loopVar = 0; loopVar < spawners.Length; loopVar++) {
			spawners[loopVar].gameObject.active = false;
		}
		disabled = true;
	}

	public virtual void enableSpawners() {
		if (!disabled) return;
		for (int loopVar = 0; loopVar < spawners.Length; loopVar++) {
			spawners[loopVar].gameObject.active = true;
		}
		disabled = false;
	}
}
