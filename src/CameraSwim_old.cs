/*
 * Keeps the camera behind and above a target, easing position and rotation toward that spot each
 * frame. While Swim_groundtrigger.triggered is 1, the lower ground damping applies. Otherwise
 * damping climbs back toward the air values.
 */
using UnityEngine;

[System.Serializable]
public class CameraSwim_old : MonoBehaviour
{
	public Transform target;
	
	public float distance = 3.0f;
	public float height = 3.0f;
	
	public float dampingAir = 2.0f;
	public float rotationDampingAir = 1.5f;
	
	public float dampingGround = 0.4f;
	public float rotationDampingGround = 0.4f;
	
	private float damp;
	private float rotateDamp;
	
	private Quaternion wantedRotation;
	private Vector3 wantedPosition;
	
	public virtual void Update()
	{
		if (Swim_groundtrigger.triggered == 1)
		{
			damp = dampingGround;
			rotateDamp = rotationDampingGround;
		}
		else
		{
			// Damping rises by 10 per second and can overshoot the air value by up to one frame's
			// step. For example, starting from 0.4 at 60 fps it passes 2.0 after 10 frames,
			// reaching about 2.07.
			if (damp < dampingAir)
				damp += 10f*Time.deltaTime;
			
			if (rotateDamp < rotationDampingAir)
				rotateDamp += 10f*Time.deltaTime;
		}
		// This is the point distance units behind and height units above the target, in the
		// target's local frame.
		wantedPosition = target.TransformPoint(0, height, -distance);
	
		transform.position = Vector3.Lerp (transform.position, wantedPosition, 
		                                   Time.deltaTime * damp);
		                                   
		// Using the target's up vector makes the camera roll along with the target.
		wantedRotation = Quaternion.LookRotation(target.position - transform.position, target.up);
		transform.rotation = Quaternion.Slerp (transform.rotation, wantedRotation, 
		                                  Time.deltaTime * rotateDamp);
    
  }
}
