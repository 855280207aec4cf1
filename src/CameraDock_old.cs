/*
 * Controls a docked camera view. Enabling it records the parent transform and that parent's
 * starting rotation, sets the inner camera's field of view, and turns this object's collider into
 * a trigger. Each frame, the scroll wheel changes a target field of view that the inner camera
 * eases toward. Holding either mouse button yaws the parent relative to its recorded rotation.
 * Disabling it makes the collider solid again and puts the field of view back to 70.
 */
using UnityEngine;

[System.Serializable]
public class CameraDock_old : MonoBehaviour
{
	public float sensitivityX = 15F;
	private float minimumX = -360F;
	private float maximumX = 360F;
	private float rotationX = 0F;
  private Transform tr;
  private Quaternion originalRotation;

  public float min_distance = 25f;
  public float max_distance = 80.0f;
	public float FOV = 70F;
	public float zoomSpeed = 35F;
	public float damping = 1.5f;
	
	public virtual void OnEnable()
	{
    tr = transform.parent;
    // This is captured on each enable, and every yaw is applied on top of it, so rotationX is an
    // offset from this rotation rather than an absolute heading.
    originalRotation = tr.localRotation;
		Simulation._camera_inner.fieldOfView = FOV;
		GetComponent<Collider>().isTrigger = true;
	}
	
	public virtual void Update()
	{
		FOV -= Input.GetAxis("Mouse ScrollWheel") * zoomSpeed;
		// min_distance and max_distance bound the field of view here, so with the defaults FOV
		// stays between 25 and 80 degrees.
		FOV = Mathf.Clamp(FOV, min_distance, max_distance);
		// This eases toward the target instead of jumping to it. With damping 1.5 at 60 fps, each
		// frame closes about 2.5% of the remaining gap.
		Simulation._camera_inner.fieldOfView = Mathf.Lerp(Simulation._camera_inner.fieldOfView, FOV, Time.deltaTime * damping);
		
		if (Input.GetMouseButton(1) || Input.GetMouseButton(0))
		{
			rotationX += Input.GetAxis("Mouse X") * sensitivityX;
      rotationX = ClampAngle(rotationX, minimumX, maximumX);
      Quaternion yQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);
      tr.localRotation = originalRotation * yQuaternion;
		}
	}
	
	public virtual void OnDisable()
	{
		GetComponent<Collider>().isTrigger = false;
		Simulation._camera_inner.fieldOfView = 70;
	}

	/// <summary>
	/// Values past ±360 are wrapped by a single turn and then clamped. With the default limits of
	/// ±360 the clamp never binds after wrapping; for example, 370 becomes 10.
	/// </summary>
	public virtual float ClampAngle(float angle, float min, float max)
	{
		if (angle < -360F)
			angle += 360F;
		
		if (angle > 360F)
			angle -= 360F;
		
		return Mathf.Clamp(angle, min, max);
	}
}
