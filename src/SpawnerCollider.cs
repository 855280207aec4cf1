/*
 * When enabled, moves its object to y -1000, and sets Simulation._spawnerCollided on every physics
 * step that a collision persists.
 */
using UnityEngine;

[System.Serializable]
public class SpawnerCollider : MonoBehaviour {

	public SpawnerCollider() {}
	public virtual void OnEnable() {
		gameObject.transform.position = new Vector3(0, -1000, 0);
	}

	public virtual void OnCollisionStay(Collision collision) {
		Simulation._spawnerCollided = true;
	}

	}
