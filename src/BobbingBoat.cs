/*
 * Rocks a boat gently about its x and z axes, but only while the carina_medium renderer is
 * enabled. Once per second checkLOD compares that renderer with the near flag and starts or stops
 * Bob only when they differ, so Bob never runs twice at once.
 */
using UnityEngine;
using System.Collections;
[System.Serializable] public class BobbingBoat : MonoBehaviour {
	private Transform xform;
	private bool near;
	public Renderer carina_medium;
	public virtual void OnEnable() {
		xform = transform;
		near = false;
		StartCoroutine( "checkLOD", 1.0f );
	}
	public virtual IEnumerator checkLOD( float waitTime ) {
		while (true)         {
			yield return new WaitForSeconds(waitTime);
			if (carina_medium.renderer.enabled)  {
				if (!near)  {
					near = true;
					StartCoroutine( "Bob", 1.0f );
				}
			}
			else  {
				if ( near )  {
					near = false;
					StopCoroutine( "Bob" );
				}
			}
		}
	}
	public virtual IEnumerator Bob( float waitTime ) {
		while (true)         {
			yield return null;
			float x;
			// Pitch swings between -1 and 1 degree; roll uses 0.8 times that rate, so the two
			// drift out of step.
			x = Mathf.Sin( Time.time );
			Vector3 v = xform.eulerAngles;
			v.x = x;
			xform.eulerAngles = v;
			float z;
			z = Mathf.Sin( Time.time * 0.8f );
			Vector3 e = xform.eulerAngles;
			e.z = z;
			xform.eulerAngles = e;
		}
	}
	public virtual void OnDisable() {
		StopAllCoroutines();
	}
}
