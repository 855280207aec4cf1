/*
 * Component holding a boat type number, velocity and integer values.
 */
using UnityEngine;
[System.Serializable] public class BoatValues : MonoBehaviour {
	public int boatType;
	public float boat_velocity;
	public int[] boatValues;
}
