/*
 * Orbits the camera around Simulation._boat at a fixed distance. A left-button drag sets yaw x and
 * pitch y, and the scroll wheel sets the view angle. Start takes the starting angles from the
 * transform, tilted 20 degrees further down. OnEnable snaps to the orbit spot, and FixedUpdate
 * eases position and rotation toward it. The orbit centre sits 1.5 above the boat, or 0.5 below it
 * while CameraUnderwater._underwater is set.
 */
using UnityEngine;
[System.Serializable] public class CameraOrbit : MonoBehaviour {
	private Transform tr;
	private Transform target;
	public float distance;
	public float min_distance;
	public float max_distance;
	public float xSpeed;
	public float ySpeed;
	public float yMinLimit;
	public float yMaxLimit;
	public float FOV;
	public float zoomSpeed;
	private float x;
	private float y;
	public float damping;
	public float rotationDamping;
	private Quaternion wantedRotation;
	private Vector3 wantedPosition;
	public CameraOrbit() {
		distance = 14;
		min_distance = 25f;
		max_distance = 80f;
		xSpeed = 250;
		ySpeed = 120;
		yMinLimit = -30;
		yMaxLimit = 80;
		FOV = 70f;
		zoomSpeed = 25f;
		damping = 1.5f;
		rotationDamping = 2f;
	}
	public virtual void Start() {
		Vector3 v = transform.eulerAngles;
		x = v.y;
		y = v.x + 20;
		tr = transform;
		if (GetComponent(typeof(Rigidbody))) rigidbody.freezeRotation = true;
	}
	public virtual void OnEnable() {
		if (Simulation._boat != null)  {
			target = Simulation._boat.transform;
			transform.rotation = Quaternion.Euler( y, x, target.localRotation.x * 40 );
			if (CameraUnderwater._underwater) transform.position = transform.rotation * new Vector3(0, -0.5f, -distance) + target.position; else transform.position = transform.rotation * new Vector3(0, 1.5f, -distance) + target.position;
		}
		tr = transform;
	}
	public virtual void FixedUpdate() {
		if (Simulation._boat != null) target = Simulation._boat.transform;
		wantedRotation = Quaternion.Euler( y, x, target.rotation.x * 40 );
		if (CameraUnderwater._underwater) wantedPosition = wantedRotation * new Vector3(0, -0.5f, -distance) + target.position; else wantedPosition = wantedRotation * new Vector3(0, 1.5f, -distance) + target.position;
		tr.rotation = Quaternion.Slerp( tr.rotation, wantedRotation, Time.deltaTime * rotationDamping );
		tr.position = Vector3.Lerp( tr.position, wantedPosition, Time.deltaTime * damping );
		if (!Simulation._mode_menu) FOV -= Input.GetAxis( "Mouse ScrollWheel" ) * zoomSpeed;
		FOV = Mathf.Clamp( FOV, min_distance, max_distance );
		Simulation._camera_inner.fieldOfView = Mathf.Lerp( Simulation._camera_inner.fieldOfView, FOV, Time.deltaTime * damping );
		if (Input.GetMouseButton(0) && !Simulation._mode_menu)  {
			// The 0.02 factor scales the speeds per step. A mouse move of 1 turns yaw by 250 ×
			// 0.02 = 5 degrees and pitch by 120 × 0.02 = 2.4.
			x += Input.GetAxis( "Mouse X" ) * xSpeed * 0.02f;
			y -= Input.GetAxis( "Mouse Y" ) * ySpeed * 0.02f;
			y = ClampAngle( y, yMinLimit, yMaxLimit );
		}
	}
	public virtual void OnDisable() {
		if (Simulation._camera_inner != null) Simulation._camera_inner.fieldOfView = 70;
	}
	/// <summary>
	/// Wraps an angle one turn into -360..360 before clamping. For example, -370 becomes -10, which
	/// stays -10 within -30..80.
	/// </summary>
	public virtual float ClampAngle( float angle, float min, float max ) {
		if (!(angle >= -360)) angle += 360;
		if (!(angle <= 360)) angle -= 360;
		return Mathf.Clamp( angle, min, max );
	}
}
