using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(AudioSource))]
public class PirateGun : MonoBehaviour
{
	[NonSerialized]
	private Transform tr;

	public int interval;

	public PirateGun()
	{
	}

	public virtual void OnEnable()
	{
		tr = transform;
		// The int Range excludes 380. The gun sound plays on frames where frameCount is a multiple
		// of interval, about every 180 to 379 frames.
		interval = UnityEngine.Random.Range(180, 380);
		audio.Stop();
	}

	public virtual void Update()
	{
		if (Simulation._boat == null)
		{
			return;
		}
		if (!Simulation._mode_pirate)
		{
			return;
		}
		if (Simulation._mode_preview)
		{
			return;
		}
		// Gun sounds wait until an encounter is active and the preview has finished.
		if (Time.frameCount % interval == 0)
		{
			audio.Play();
		}
		tr.LookAt(Simulation._boat.transform, Vector3.up);
		// After aiming at the boat, x is forced to -90 and z to 0, so only yaw follows the boat.
		int num = -90;
		Vector3 eulerAngles = tr.eulerAngles;
		float num2 = (eulerAngles.x = num);
		Vector3 vector = (tr.eulerAngles = eulerAngles);
		int num3 = 0;
		Vector3 eulerAngles2 = tr.eulerAngles;
		float num4 = (eulerAngles2.z = num3);
		Vector3 vector2 = (tr.eulerAngles = eulerAngles2);
	}

	public virtual void Main()
	{
	}
}
