/*
 * Onboard camera held at a fixed offset from the hero spawn point, turning and zooming only while
 * the left mouse button is held. OnEnable places and aims it, sets a smaller near clip plane,
 * makes the camera collider a trigger and turns on interpolation for the boat's rigidbody;
 * OnDisable restores each of these settings. Update repositions the camera every frame before
 * reading input.
 */
using UnityEngine;

[System.Serializable]
public class CameraSkipper : MonoBehaviour {
	
	private Transform tr;
	private Transform hero_target;
	private float timeleft;
	public float sensitivityX = 5; //Look sensitivity for the first person camera
	public float sensitivityY = 5;
	public float minimumX = -360; //Look limit for the first person camera.
	public float maximumX = 360;
	public float minimumY = -50;
	public float maximumY = 60;
	public float rotationX = 0;
	public float rotationY = 0;
	public float min_distance = 25.0f;
	public float max_distance = 80.0f;
	public float FOV=70.0f;
	public float zoomSpeed = 35.0f;
	public float damping = 1.5f;
	public float rotationDamping = 5.0f;
	public float distanceHero = 5.0f;
	public float heightHero = 1.45f;
	
	public float smoothTime=2.0f;
	
	public void OnEnable() 
	{
		tr=transform;
		hero_target=Simulation._hero_spawn_point.transform;
		
		// The offset distance comes from the boat's MoveBoat component, and the eye height from
		// the boat type: 1.76 for a sailboat, 1.45 otherwise.
		distanceHero = Simulation._boat.GetComponent<MoveBoat>().camSkipperDistance;
		
		Simulation._camera_inner.nearClipPlane=0.1f;
		
		if(Simulation._boat_type==Simulation.BoatType.SAILBOAT) heightHero=1.76f; else heightHero=1.45f;
		Simulation._camera.collider.isTrigger=true;
		
		tr.position = hero_target.TransformPoint(0,heightHero, distanceHero);
		Simulation._boat.rigidbody.interpolation=RigidbodyInterpolation.Interpolate;
				
		var targetOffset = hero_target.position;
		targetOffset.y+=heightHero;
		// The view starts aimed at the hero point raised to eye height, and both look angles are
		// reset so input starts from zero.
		tr.LookAt (targetOffset);
        
        rotationX=0;
        rotationY=0;
	}
		
	public void Update(){
		tr.position = hero_target.TransformPoint(0,heightHero, distanceHero); 
		
		//Mouse zoom and rotation
		
		if(Input.GetMouseButtonDown(0))
			timeleft=0.3f;
		else
		{
			timeleft-=Time.deltaTime;
			if(Input.GetMouseButton(0) && !Simulation._mode_menu)
			{
				FOV-=Input.GetAxis ("Mouse ScrollWheel") * zoomSpeed;
				// The field of view is clamped between min_distance and max_distance, 25 and 80 by
				// default.
				FOV=Mathf.Clamp(FOV,min_distance,max_distance);
				
				Simulation._camera_inner.fieldOfView = Mathf.Lerp(Simulation._camera_inner.fieldOfView,FOV,Time.deltaTime * damping);
				
				rotationX+=Input.GetAxis("Mouse X")*sensitivityX;
				
				// Pitch input and both angle updates wait until some yaw has built up. LerpAngle
				// takes the short way across the 0/360 wrap, and pitch is negated because a
				// positive X Euler angle tilts a Unity transform downward.
				if(rotationX!=0)
				{
					rotationY+=Input.GetAxis("Mouse Y")*sensitivityY;
					rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
					
					var x = Mathf.LerpAngle(tr.localEulerAngles.y, rotationX, Time.smoothDeltaTime * smoothTime);
					var restX = tr.localEulerAngles;
					restX.y=x;
					tr.localEulerAngles= restX;
										
					var y = Mathf.LerpAngle (tr.localEulerAngles.x, -rotationY, Time.smoothDeltaTime * smoothTime);
					var restY = tr.localEulerAngles;
					restY.x=y;
					tr.localEulerAngles= restY;
				}
			}
		}
		
	}
	
	public void OnDisable()	
	{		
		Simulation._camera_inner.fieldOfView=70;
		Simulation._camera_inner.nearClipPlane=0.2f;
		Simulation._camera.collider.isTrigger=false;
		Simulation._boat.rigidbody.interpolation=RigidbodyInterpolation.None;	
	}
	
	public float ClampAngle (float angle, float min, float max) {
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp (angle, min, max);
	}
}
