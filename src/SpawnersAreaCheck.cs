/*
 * Every 0.4 seconds, reads Simulation._disableSpawners and turns the colliders of all listed
 * spawners off or on to match. The disabled field holds the current state, so each method only
 * loops when the state changes.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SpawnersAreaCheck : MonoBehaviour {

	public Transform[] spawners;
	private bool disabled;

	public SpawnersAreaCheck() {}
	public virtual void Start() {
		disabled = false;
		// The string overload passes 0.4 as the waitTime argument of checkSpawners.
		StartCoroutine("checkSpawners", 0.4f);
	}

	public virtual IEnumerator checkSpawners(float waitTime) {

		while (true) {
			yield return new WaitForSeconds(waitTime);
			if (Simulation._disableSpawners)
				disableSpawners();
			else
				enableSpawners();
		}
	}

	public virtual void disableSpawners() {
		if (disabled) return;
		for (int loopVar = 0; loopVar < spawners.Length; loopVar++) {
			spawners[loopVar].gameObject.collider.enabled = false;
		}
		disabled = true;
	}

	public virtual void enableSpawners() {
		if (!disabled) return;
		for (int loopVar = 0; loopVar < spawners.Length; loopVar++) {
			spawners[loopVar].gameObject.collider.enabled = true;
		}
		disabled = false;
	}
}
