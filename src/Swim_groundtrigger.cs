/*
 * Sets a shared static flag to 1 during contact with any collider not named Camera, and clears it
 * on exit.
 */
using UnityEngine;

[System.Serializable]
public class Swim_groundtrigger : MonoBehaviour {

	static public int triggered;
	public int test;

	void OnCollisionStay (Collision other) {
		if (other.gameObject.name == "Camera"){
			return;
		}
		triggered = 1;
		test = 1;
	}
	void OnCollisionExit (Collision other) {
		triggered = 0;
	
		test = 0;
	}
}
