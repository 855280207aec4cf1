/*
 * Keeps this object at the camera's x and z each frame, with y fixed at pos_y.
 */
using System;
using UnityEngine;

[Serializable]
public class FollowCam : MonoBehaviour
{
	private Transform campos;

	public float pos_y;

	public FollowCam()
	{
	}

	public virtual void Start()
	{
		campos = Simulation._camera.transform;
	}

	public virtual void Update()
	{
		transform.position = new Vector3(campos.position.x, pos_y, campos.position.z);
	}
}
