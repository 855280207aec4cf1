/*
 * Each frame, turns this map icon to the boat's yaw minus 90 degrees and keeps its other angles.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MapBoat : MonoBehaviour
{
	public virtual void Update()
	{
		Vector3 euler = transform.localEulerAngles;
		euler.y = Simulation._boat.transform.localEulerAngles.y - 90;
		transform.localEulerAngles = euler;
	}

	public virtual void Main()
	{
	}
}
