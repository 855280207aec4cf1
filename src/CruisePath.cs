/*
 * Manages a cruise ship's nearby effects and its level of detail. Update checks the camera
 * distance every two seconds, with the first check after three. Within 250 units it turns on the
 * wake emitter, the engine audio and the shared _cruiseNear flag, and beyond that it turns them
 * off. While the camera is underwater it also spins the propeller. The LOD setters switch between
 * the medium, low and culled models.
 */
using System;
using UnityEngine;

[Serializable]
public class CruisePath : MonoBehaviour
{
	public GameObject _lod_medium;

	public GameObject _lod_low;

	public float visibleDistance;

	public float cullDistance;

	public GameObject propeller;

	public GameObject wakeEmitter;

	[NonSerialized]
	public static bool _cruiseNear;

	/// <summary>
	/// 1 means high (medium model on), 0 means low and 2 means culled; each setter returns at once
	/// if it is already in that state.
	/// </summary>
	private int LODThreshold;

	private float timeleft;

	private int step;

	public CruisePath()
	{
		visibleDistance = 250f;
		cullDistance = 550f;
	}

	public virtual void Start()
	{
		timeleft = 3f;
		_cruiseNear = false;
		LODThreshold = 1;
	}

	public virtual void Update()
	{
		if (Simulation._mode_dive)
		{
			return;
		}
		timeleft -= UnityEngine.Time.deltaTime;
		// The early returns below happen only on check frames, so on the frames in between the
		// propeller code still runs.
		if (!(timeleft > 0f))
		{
			timeleft = 2f;
			if (Simulation._boat == null)
			{
				return;
			}
			float distance = Vector3.Distance(transform.position, Simulation._camera.transform.position);
			if (!(distance <= visibleDistance))
			{
				_cruiseNear = false;
				wakeEmitter.active = false;
				if (audio.isPlaying)
				{
					audio.Stop();
				}
				return;
			}
			_cruiseNear = true;
			wakeEmitter.active = true;
			if (!audio.isPlaying)
			{
				audio.Play();
			}
		}
		if (CameraUnderwater._underwater)
		{
			// The step goes 50, 100 and on up to 600, then 650 resets it to 0; it is used as the
			// propeller angle in degrees.
			step += 50;
			if (step > 600)
			{
				step = 0;
			}
			propeller.transform.localRotation = Quaternion.Euler(0f, 0f, step);
		}
	}

	public virtual void setLODHigh()
	{
		if (LODThreshold != 1)
		{
			_lod_medium.SetActiveRecursively(true);
			_lod_low.active = false;
			LODThreshold = 1;
		}
	}

	public virtual void setLODLow()
	{
		if (LODThreshold != 0)
		{
			_lod_low.active = true;
			_lod_medium.SetActiveRecursively(false);
			LODThreshold = 0;
		}
	}

	public virtual void setCullLOD()
	{
		if (LODThreshold != 2)
		{
			_lod_medium.SetActiveRecursively(false);
			_lod_low.active = false;
			LODThreshold = 2;
		}
	}

	public virtual void Main()
	{
	}
}
