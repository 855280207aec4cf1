/*
 * Orbit camera around the swimming group, updated in FixedUpdate. Mouse input sets yaw and pitch
 * targets that SmoothDamp eases toward, the pitch is clamped to the limits, and the camera is
 * placed behind a smoothed target position along the resulting rotation. The wheel zooms the field
 * of view between 25 and 80.
 */
using UnityEngine;

[System.Serializable]
public class CameraSwim : MonoBehaviour {
	
	public static Transform target;
	private Transform tr;
	public float distance = 3.0f;
	public float min_distance = 25.0f;
	public float max_distance = 80.0f;
	public float xSpeed = 250.0f;
	public float ySpeed = 120.0f;
	public float yMinLimit=-40;
	public float yMaxLimit=40;
	public float FOV=70.0f;
	public float zoomSpeed = 25.0f;
	private float x;
	private float y;
	private Quaternion wantedRotation;
	private Vector3 wantedPosition;
	public float damp = 2.0f;
	public float rotateDamp = 1.5f;
	public float smoothTime = 0.2f;	
	private float xSmooth;
	private float ySmooth;
	private float xVelocity = 0.0f;
	private float yVelocity = 0.0f;
	private Vector3 posSmooth = Vector3.zero;
	private Vector3 posVelocity = Vector3.zero;
	
	public void OnEnable() {		
		var angles = transform.eulerAngles;
		this.x = angles.y;
		// Starts 20 degrees more pitched than the current transform.
		this.y = angles.x+20;
        tr=transform;
        
        if(rigidbody)
        	rigidbody.freezeRotation = true;
    }
		
	public void FixedUpdate() {	
		// The static target is refreshed from Simulation._swimGroup whenever that exists;
		// otherwise it keeps its last value.
		if(Simulation._swimGroup!=null) target=Simulation._swimGroup.transform;
		x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
		y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
		xSmooth = Mathf.SmoothDamp(xSmooth, x, ref xVelocity, smoothTime);
		ySmooth = Mathf.SmoothDamp(ySmooth, y, ref yVelocity, smoothTime);
	
		// With the default limits, a smoothed pitch of 55 is held at 40.
		ySmooth = ClampAngle(ySmooth, yMinLimit, yMaxLimit);
		
		var rotation = Quaternion.Euler(ySmooth, xSmooth, 0);
		
		posSmooth = Vector3.SmoothDamp(posSmooth,target.position,ref posVelocity,smoothTime);
		
		tr.rotation = rotation;
		// With no rotation and distance 3, the camera sits 0.5 above and 3 behind the smoothed
		// target point.
		tr.position = rotation * new Vector3(0.0f, 0.5f, -distance) + posSmooth;
		
		FOV-=Input.GetAxis ("Mouse ScrollWheel") * zoomSpeed;
		FOV=Mathf.Clamp(FOV,min_distance,max_distance);								
		Simulation._camera_inner.fieldOfView = Mathf.Lerp(Simulation._camera_inner.fieldOfView,FOV,Time.deltaTime * damp);
	}
		
	public float ClampAngle (float angle, float min, float max) {
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp (angle, min, max);
	}
}
