/*
 * Drives a mouse-look photo camera that sits on the boat's camera spawn point, with wheel zoom and
 * an optional underwater view. Each LateUpdate adds mouse and wheel input unless the menu is open,
 * clamps the angles and field of view, and eases the camera toward them. A zoom sound plays while
 * the wheel turns.
 */
using UnityEngine;

[System.Serializable]
public class CameraPhoto : MonoBehaviour {
	Transform tr;
	public float sensitivityX = 15; //Look sensitivity for the first person camera
	public float sensitivityY = 15;
	public float minimumX = -360; //Look limit for the first person camera.
	public float maximumX = 360;
	public float minimumY = -60;
	public float maximumY = 60;
	public float rotationX = 0;
	public float rotationY = 0;
	public float FOV = 60;
	public float old_FOV;
	public Quaternion xQuaternion;
	public Quaternion yQuaternion;
	public bool under = false;
	public float damping = 0.02f;
	public float rotationDamping = 2;
	
	public void Start ()
	{
		tr=transform;
		under=false;
	}
	
	public void LateUpdate(){
		//Mouse zoom and rotation
		if(!Simulation._mode_menu) {
			rotationX+=Input.GetAxis("Mouse X")*sensitivityX;
			rotationY+=Input.GetAxis("Mouse Y")*sensitivityY;
			FOV-=Input.GetAxis ("Mouse ScrollWheel") * 25;
		}
		
		FOV=Mathf.Clamp(FOV,10,70);
		// Lerp clamps its factor to 1, so with damping 0.02 the easing lasts only until Time.time
		// reaches 50 seconds; after that the field of view takes FOV at once.
		Simulation._camera_inner.fieldOfView = Mathf.Lerp(Simulation._camera_inner.fieldOfView,FOV,Time.time * damping);
		
		if(Input.GetAxis ("Mouse ScrollWheel")!=0) {
			if(!Simulation._zoom_snd.audio.isPlaying) 
				Simulation._zoom_snd.audio.Play();
		} else if(Simulation._zoom_snd.audio.isPlaying) 
				Simulation._zoom_snd.audio.Stop();
		
		rotationX = ClampAngle (rotationX, minimumX, maximumX);
		rotationY = ClampAngle (rotationY, minimumY, maximumY);
		xQuaternion = Quaternion.AngleAxis (rotationX, Vector3.up);
		yQuaternion = Quaternion.AngleAxis (rotationY, Vector3.left);
		var rotation = xQuaternion * yQuaternion;
		Vector3 euler = rotation.eulerAngles;
		// The roll is replaced by twice the spawn point's roll, so a 5 degree heel of the spawn
		// point gives a 10 degree camera tilt.
		euler.z = Simulation._boatCameraSpawn.eulerAngles.z*2;
		rotation.eulerAngles = euler;
		tr.localRotation = Quaternion.Slerp(tr.localRotation,rotation , Time.deltaTime * rotationDamping);
		
		if(Input.GetButtonDown("PhotoCamera Underwater") && Simulation._mode_photo) 
			if(!under) under=true; else under=false;
		
		// Position is copied from the spawn point every frame; the underwater branch below then
		// overrides only the height, which becomes -2.
		tr.position = Simulation._boatCameraSpawn.position;
		
		if(under) {
			Vector3 pos = tr.position;
			pos.y=-2;
			tr.position = pos;
		}
	}
	
	/// <summary>
	/// Wraps the angle by a single turn and then clamps, so with limits -60 and 60 an input of 70
	/// returns 60.
	/// </summary>
	public float ClampAngle (float angle, float min, float max) {
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp (angle, min, max);
	}
}
