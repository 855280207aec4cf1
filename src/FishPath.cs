/*
 * Moves a fish along its waypoints, steering its heading toward the current target point. Start
 * must run first: it caches the simulation camera and disables the component when there are no
 * waypoints. Every 300th frame the camera distance is sampled; beyond visibleDistance the fish and
 * its parent are destroyed and RandomFish.fishCount drops by one.
 */
using System;
using UnityEngine;

[Serializable]
public class FishPath : MonoBehaviour
{
	private Transform cameraPos;

	public Transform[] waypoints;

	public float waypointRadius;

	public float damping;

	public bool loop;

	public float speed;

	public bool faceHeading;

	public Renderer fish_renderer;

	private Vector3 currentHeading;

	private Vector3 targetHeading;

	private int targetwaypoint;

	private Transform xform;

	private float visibleDistance;

	private float movingDistance;

	private float dist;

	public FishPath()
	{
		waypointRadius = 3f;
		damping = 0.6f;
		speed = 1.2f;
		faceHeading = true;
		visibleDistance = 130f;
		movingDistance = 80f;
	}

	public virtual void Start()
	{
		cameraPos = Simulation._camera.transform;
		if (cameraPos == null)
		{
			Debug.Log("FishPath: Camera not found");
		}
		xform = transform;
		currentHeading = xform.forward;
		if (waypoints.Length <= 0)
		{
			Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("No waypoints on ", name));
			enabled = false;
		}
		targetwaypoint = 0;
		dist = 0f;
	}

	public virtual void Update()
	{
		// dist keeps its last sample between checks and starts at 0, so a fish moves until its
		// first check.
		if (Time.frameCount % 300 == 0)
		{
			if (tag == "MissionItem")
			{
				return;
			}
			dist = Vector3.Distance(xform.position, cameraPos.position);
			if (!(dist <= visibleDistance))
			{
				RandomFish.fishCount--;
				Destroy(transform.parent.gameObject);
				Destroy(gameObject);
				Destroy(this);
			}
		}
		// Far or unseen fish stay still unless tagged MissionItem, though those still skip
		// movement on check frames.
		if ((dist > movingDistance || !fish_renderer.isVisible) && tag != "MissionItem")
		{
			return;
		}
		xform.position += currentHeading.normalized * Time.deltaTime * speed;
		if (faceHeading)
		{
			xform.LookAt(xform.position + currentHeading);
		}
		targetHeading = waypoints[targetwaypoint].position - xform.position;
		// With damping 0.6 at 0.02 s per frame, the heading moves 1.2% toward the target each
		// frame.
		currentHeading = Vector3.Lerp(currentHeading, targetHeading, damping * Time.deltaTime);
		if (!(Vector3.Distance(xform.position, waypoints[targetwaypoint].position) >= waypointRadius))
		{
			targetwaypoint++;
			// Past the last waypoint the target wraps to 0, and without loop the component stops.
			if (targetwaypoint >= waypoints.Length)
			{
				targetwaypoint = 0;
				if (!loop)
				{
					enabled = false;
				}
			}
		}
	}

	public virtual void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		// Joins consecutive waypoints only, so the last is never linked back to the first.
		for (int i = 0; i < waypoints.Length; i++)
		{
			Vector3 position = waypoints[i].position;
			if (i > 0)
			{
				Vector3 previous = waypoints[i - 1].position;
				Gizmos.DrawLine(previous, position);
			}
		}
	}
}
