/*
 * Moves the map marker tagged "Mover" to mirror this object's terrain position, scaled by 0.05884
 * and shifted by a fixed offset. It skips the update while the boat is outside -2400..4400 on x or
 * z, or while the map has focus.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Map : MonoBehaviour
{
	private Transform moverDot;

	private Vector3 terrainPosition;

	private float scaleX;

	private float scaleZ;

	private Vector3 offset;

	private Transform xform;

	public virtual void Start()
	{
		moverDot = GameObject.FindWithTag("Mover").transform;
		terrainPosition = new Vector3(0, -100, 0);
		scaleX = 0.05884f;
		scaleZ = 0.05884f;
		xform = Simulation._boat.transform;
	}

	public virtual void Update()
	{
		if (xform.position.x > 4400 || !(xform.position.x >= -2400) || xform.position.z > 4400 || !(xform.position.z >= -2400))
		{
			return;
		}
		if (BID_Other.mapFocus)
		{
			return;
		}
		offset = transform.position - terrainPosition;
		offset.y = 0.5f;
		// For example, x 1000 gives 58.84, and adding -1255 gives -1196.16.
		offset.x = offset.x * scaleX;
		offset.z = offset.z * scaleZ;
		moverDot.position = offset + new Vector3(-1255, -402.5f, -636.8f);
	}

	public virtual void Main()
	{
	}
}
