/*
 * Turns the camera in place with the mouse and zooms by changing the field of view of
 * Simulation._camera_inner. Each Update eases the view angle toward FOV, which the scroll wheel
 * changes and which is clamped to min_distance..max_distance. Rotation follows only while the left
 * button is held. The collider is a trigger while enabled; OnDisable restores it and resets the
 * view angle to 70.
 */
using UnityEngine;
[System.Serializable] public class CameraDock : MonoBehaviour {
	public float sensitivityX;
	public float sensitivityY;
	public float minimumX;
	public float maximumX;
	public float minimumY;
	public float maximumY;
	public float rotationX;
	public float rotationY;
	public float min_distance;
	public float max_distance;
	public float FOV;
	public float zoomSpeed;
	public float damping;
	public float smoothTime;
	public CameraDock() {
		sensitivityX = 5;
		sensitivityY = 5;
		minimumX = -360;
		maximumX = 360;
		minimumY = -60f;
		maximumY = 60f;
		min_distance = 25f;
		max_distance = 80f;
		FOV = 70f;
		zoomSpeed = 35f;
		damping = 1.5f;
		smoothTime = 4f;
	}
	public virtual void OnEnable() {
		Simulation._camera_inner.fieldOfView = FOV;
		collider.isTrigger = true;
		// Starts from the current angles; pitch is stored negated to match the -rotationY applied
		// in Update.
		rotationY = -transform.localEulerAngles.x;
		rotationX = transform.localEulerAngles.y;
	}
	public virtual void Update() {
		if (!Simulation._mode_menu) FOV -= Input.GetAxis( "Mouse ScrollWheel" ) * zoomSpeed;
		FOV = Mathf.Clamp( FOV, min_distance, max_distance );
		// Zooming in slows turning: FOV 25 gives smoothTime 1 and FOV 80 gives 3.2, so fully
		// zoomed in, a drag follows at under a third of the rate.
		smoothTime = FOV / min_distance;
		smoothTime = Mathf.Clamp( smoothTime, 1.0f, 4.0f );
		Simulation._camera_inner.fieldOfView = Mathf.Lerp( Simulation._camera_inner.fieldOfView, FOV, Time.deltaTime * damping );
		if (!Input.GetMouseButton(0)) return;
		if (!Simulation._mode_menu)  {
			rotationX += Input.GetAxis( "Mouse X" ) * sensitivityX;
			rotationY += Input.GetAxis( "Mouse Y" ) * sensitivityY;
		}
		rotationY = Mathf.Clamp( rotationY, minimumY, maximumY );
		float y;
		y = Mathf.LerpAngle( transform.localEulerAngles.y, rotationX, Time.smoothDeltaTime * smoothTime );
		Vector3 v = transform.localEulerAngles;
		v.y = y;
		transform.localEulerAngles = v;
		float x;
		x = Mathf.LerpAngle( transform.localEulerAngles.x, -rotationY, Time.smoothDeltaTime * smoothTime );
		Vector3 e = transform.localEulerAngles;
		e.x = x;
		transform.localEulerAngles = e;
	}
	public virtual void OnDisable() {
		collider.isTrigger = false;
		if (Simulation._camera_inner != null) Simulation._camera_inner.fieldOfView = 70;
	}
}
