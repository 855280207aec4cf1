/*
 * Floats an NPC boat on the Ocean by sampling the water height at a grid of points under the hull.
 * Start spreads ax × ay points over the x/z extent of the collider mesh. FixedUpdate pushes each
 * point up or down by its height relative to the water plus its vertical velocity. Any collision
 * freezes the body as kinematic until contact ends. While it is frozen, or while neither renderer
 * is visible, physics is skipped and the boat is pinned to height 0.
 */
using UnityEngine;
using UnityScript.Lang;
[System.Serializable] public class BoyancyNPC : MonoBehaviour {
	Ocean ocean;
	public float mag;
	public float dampCoeff;
	public Renderer objectRenderer1;
	public Renderer objectRenderer2;
	private float ypos;
	Array blobs;
	float ax;
	float ay;
	public BoyancyNPC() {
		mag = 1.0f;
		dampCoeff = 0.2f;
		ax = 2.0f;
		ay = 2.0f;
	}
	public virtual void Start() {
		ocean = Simulation._water.GetComponent<Ocean>();
		if (ocean == null)  {
			Debug.Log( "Ocean not found!" );
		}
		Vector3 meshSize = GetComponent<MeshCollider>().sharedMesh.bounds.size;
		float height = meshSize.z;
		float width = meshSize.x;
		blobs = new Array();
		blobs.length = (int)(ax * ay);
		int cc = 0;
		// Step between points as a fraction of the size, so ax and ay must exceed 1. With ax = 2,
		// bx = 1, which puts the points at -0.5 and +0.5 of the width, the corners.
		float bx = 1.0f / (ax-1);
		float by = 1.0f / (ay-1);
		for (int i = 0;  i < ax;  i++)         {
			for (int k = 0;  k < ay;  k++)             {
				blobs[cc] = new Vector3((-0.5f + (i * bx)) * width, 0, (-0.5f + (k * by)) * height) + Vector3.up * ypos;
				cc += 1;
			}
		}
	}
	public virtual void FixedUpdate() {
		if (!objectRenderer1.isVisible && !objectRenderer2.isVisible)  {
			Vector3 v = transform.position;
			v.y = 0;
			transform.position = v;
			return  ;
		}
		if (rigidbody.isKinematic)  {
			Vector3 v = transform.position;
			v.y = 0;
			transform.position = v;
			return  ;
		}
		for (int i = 0;  i < blobs.length;  i++)         {
			Vector3 blob = (Vector3)(blobs[i]);
			if (blob != null)  {
				Vector3 pos = transform.TransformPoint(blob);
				float vel = rigidbody.GetPointVelocity(pos).y;
				// A point above the water is pushed down and one below is pushed up; the velocity
				// term damps the bobbing.
				rigidbody.AddForceAtPosition( -Vector3.up * (mag * (pos.y - ocean.GetWaterHeightAtLocation( pos.x, pos.z )) + dampCoeff * vel), pos );
			}
		}
	}
	public virtual void OnCollisionEnter( Collision collision ) {
		rigidbody.isKinematic = true;
	}
	public virtual void OnCollisionStay( Collision collision ) {
		rigidbody.isKinematic = true;
	}
	public virtual void OnCollisionExit( Collision collision ) {
		rigidbody.isKinematic = false;
		if (transform.position.y < 0)  {
			Vector3 v = transform.position;
			v.y = 0;
			transform.position = v;
		}
	}
}
