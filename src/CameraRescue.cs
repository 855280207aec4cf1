/*
 * Mouse-look camera held on the boat's camera spawn point that follows the spawn point's up
 * direction and roll. It sets the inner field of view to 55 while enabled and back to 70 when
 * disabled.
 */
using UnityEngine;

[System.Serializable]
public class CameraRescue : MonoBehaviour {
	Transform tr;
	public float sensitivityX = 15; //Look sensitivity for the first person camera
	public float sensitivityY = 15;
	public float minimumX = -360; //Look limit for the first person camera.
	public float maximumX = 360;
	public float minimumY = -60;
	public float maximumY = 60;
	public float rotationX = 0;
	public float rotationY = 0;
	public Quaternion xQuaternion;
	public Quaternion yQuaternion;
	public float damping = 3;
	public float rotationDamping = 2;
	
	public void OnEnable() {
		tr=transform;
		Simulation._camera_inner.fieldOfView=55;
	}
	
	public void LateUpdate(){
		//Mouse rotation
		if(!Simulation._mode_menu) {
			rotationX+=Input.GetAxis("Mouse X")*sensitivityX;
			rotationY+=Input.GetAxis("Mouse Y")*sensitivityY;
		}
		
		rotationX = ClampAngle (rotationX, minimumX, maximumX);
		rotationY = ClampAngle (rotationY, minimumY, maximumY);
		xQuaternion = Quaternion.AngleAxis (rotationX, Vector3.up);
		yQuaternion = Quaternion.AngleAxis (rotationY, Vector3.left);
		
		tr.position = Simulation._boatCameraSpawn.position;
		// The base rotation looks along world forward with the spawn point's up, its roll is then
		// set to the spawn's roll, and the mouse yaw and pitch are multiplied in after it, so they
		// act relative to that boat-aligned frame.
		var rotation = Quaternion.LookRotation(Vector3.forward * 2, Simulation._boatCameraSpawn.up);
		Vector3 euler = rotation.eulerAngles;
		euler.z = Simulation._boatCameraSpawn.eulerAngles.z;
		rotation.eulerAngles = euler;
		rotation = rotation * xQuaternion * yQuaternion;
		tr.localRotation = Quaternion.Slerp(tr.localRotation,rotation , Time.deltaTime * rotationDamping);
	}
	
	public void OnDisable()
	{
		Simulation._camera_inner.fieldOfView=70;
	}
	
	public float ClampAngle (float angle, float min, float max) {
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp (angle, min, max);
	}
}
