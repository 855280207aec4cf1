/*
 * Coroutine helpers that tween a Transform's position or rotation once per frame until an
 * interpolation factor passes 1. Awake registers the first instance in the static use field, so
 * callers can start the helpers through it.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class MoveObject : MonoBehaviour
{
	public static MoveObject use;

	public virtual void  Awake()
	{
		if (use) 
			Debug.LogWarning("Only one instance of the MoveObject script in a scene is allowed"); 
		else 
			use = this;
	}

	/// <summary>
	/// endPos is an offset added to the current position, not an absolute target.
	/// </summary>
	public virtual IEnumerator Translation(Transform thisTransform, Vector3 endPos, float value, MoveType moveType)
	{
		yield return StartCoroutine(Translation(thisTransform, thisTransform.position, thisTransform.position + endPos, value, moveType));
	}

	public virtual IEnumerator Translation(Transform thisTransform, Vector3 startPos, Vector3 endPos, float value, MoveType moveType)
	{
		// Time mode reads value as a duration in seconds; otherwise value is units per second,
		// e.g. a distance of 10 at value 5 gives rate 0.5, so the move takes two seconds.
		float rate = moveType != MoveType.Time ? 1f / Vector3.Distance(startPos, endPos) * value : 1f / value;
		float t = 0;
		while (t < 1f) {
			t += Time.deltaTime * rate;
			thisTransform.position = Vector3.Lerp(startPos, endPos, t);
			yield return null;
		}
	}

	public virtual IEnumerator Rotation(Transform thisTransform, Vector3 degrees, float time)
	{
		var startRotation = thisTransform.rotation;
		var endRotation = thisTransform.rotation * Quaternion.Euler(degrees);
		float rate = 1f / time;
		float t = 0;
		while (t < 1f) {
			t += Time.deltaTime * rate;
			thisTransform.rotation = Quaternion.Slerp(startRotation, endRotation, t);
			yield return null;
		}
	}
}
