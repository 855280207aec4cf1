/*
 * Marks a cruise docking point whose color moves between yellow and red with the boat's distance,
 * and ends the mooring when it is clicked. OnEnable caches both transforms so that Update only has
 * to measure the distance. OnMouseUp removes the rope links and the line renderer before Wrap_Up
 * turns off the dock and the radar.
 */
using System;
using UnityEngine;

[Serializable]
public class CruiseDock : MonoBehaviour
{
	private Transform thisTransform;

	private Transform boatTransform;

	private Color colorFar;

	private Color colorNear;

	public float dockingDistance;

	public float dist;

	public CruiseDock()
	{
		colorFar = Color.yellow;
		colorNear = Color.red;
		dockingDistance = 35f;
	}

	public virtual void OnEnable()
	{
		thisTransform = transform;
		boatTransform = Simulation._boat.transform;
		renderer.material.color = colorFar;
	}

	public virtual void Update()
	{
		// The distance is measured only on every 20th frame.
		if (UnityEngine.Time.frameCount % 20 == 0)
		{
			dist = Vector3.Distance(thisTransform.position, boatTransform.position);
			if (dist > dockingDistance)
			{
				// Lerp clamps its factor to 1, so after the first second of play the color is
				// simply colorFar here and colorNear in the branch below.
				renderer.material.color = Color.Lerp(colorNear, colorFar, UnityEngine.Time.time);
			}
			else
			{
				renderer.material.color = Color.Lerp(colorFar, colorNear, UnityEngine.Time.time);
			}
		}
	}

	public virtual void OnMouseUp()
	{
		GameObject[] ropes = GameObject.FindGameObjectsWithTag("ropeLink");
		int i = 0;
		for (int length = ropes.Length; i < length; i++)
		{
			// Each rope is torn down through its component before its object is destroyed.
			Rope2 rope = ropes[i].GetComponent<Rope2>();
			rope.DestroyRope();
			UnityEngine.Object.Destroy(ropes[i]);
		}
		UnityEngine.Object.Destroy(GetComponent<LineRenderer>());
		Wrap_Up();
	}

	public virtual void Wrap_Up()
	{
		gameObject.active = false;
		Simulation._b_radar = 0;
		Simulation._radar.active = false;
		Simulation.Functions_inst.setControls();
		Simulation.Functions_inst.disableMissionObject();
	}

	public virtual void Main()
	{
	}
}
