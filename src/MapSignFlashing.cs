/*
 * Cycles the sign colour between colorStart and colorEnd, and sets it back to white when the
 * component is disabled.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MapSignFlashing : MonoBehaviour
{
	public Color colorStart;

	public Color colorEnd;

	public float duration;

	private float lerp;

	public MapSignFlashing()
	{
		colorStart = Color.white;
		colorEnd = Color.red;
		duration = 1.5f;
	}

	public virtual void Update()
	{
		// With a duration of 1.5 and a time of 2, PingPong gives 1.0, so lerp is about 0.667.
		lerp = Mathf.PingPong(Time.time, duration) / duration;
		renderer.material.color = Color.Lerp(colorStart, colorEnd, lerp);
	}

	public virtual void OnDisable()
	{
		// Keeps a disabled sign from being left stuck partway between the two colours.
		renderer.material.color = Color.white;
	}

	public virtual void Main()
	{
	}
}
