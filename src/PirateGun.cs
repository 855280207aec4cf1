/*
 * While a pirate chase is on and no preview is running, each frame turns this object to face the
 * player's boat and now and then plays its AudioSource.
 */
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
		// Range with int bounds gives 180 to 379 frames; at 60 frames per second an interval of
		// 200 fires about every 3.3 seconds.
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
		if (Time.frameCount % interval == 0)
		{
			audio.Play();
		}
		tr.LookAt(Simulation._boat.transform, Vector3.up);
		Vector3 eulerAngles = tr.eulerAngles;
		eulerAngles.x = -90f;
		tr.eulerAngles = eulerAngles;
		Vector3 eulerAngles2 = tr.eulerAngles;
		eulerAngles2.z = 0f;
		tr.eulerAngles = eulerAngles2;
	}

	public virtual void Main()
	{
	}
}
