/*
 * Chases the hero spawn point from behind and above, at the distance given by
 * MoveBoat.camFollowDistance on the boat. OnEnable snaps the camera to that spot. Each FixedUpdate
 * eases position and rotation toward it, lets the scroll wheel change the view angle, and lets a
 * left-button drag change the height within yMinLimit..yMaxLimit. Zooming in to min_distance hands
 * control to camera 0 and disables this script, whose OnDisable resets the view angle to 70 and
 * snaps back to the follow spot.
 */
using UnityEngine;
[System.Serializable] public class CameraFollow : MonoBehaviour {
	private Transform target;
	private Transform tr;
	private Vector3 wantedPosition;
	private Quaternion wantedRotation;
	private float distanceSail;
	public float camera_height_sail;
	public float damping;
	public float rotationDamping;
	public float FOV;
	public float min_distance;
	public float max_distance;
	public float zoomSpeed;
	public int yMinLimit;
	public int yMaxLimit;
	public int xMinLimit;
	public int xMaxLimit;
	public float lookUp;
	private float rotationX;
	private float rotationY;
	public float minimumX;
	public float maximumX;
	public Quaternion originalRotation;
	public CameraFollow() {
		camera_height_sail = 3f;
		damping = 2f;
		rotationDamping = 2f;
		FOV = 70f;
		min_distance = 25f;
		max_distance = 80f;
		zoomSpeed = 25f;
		yMinLimit = 10;
		yMaxLimit = 90;
		xMinLimit = -15;
		xMaxLimit = 15;
		lookUp = 0.25f;
		minimumX = -180f;
		maximumX = 180f;
	}
	public virtual void Start() {
		tr = transform;
	}
	public virtual void OnEnable() {
		target = Simulation._hero_spawn_point.transform;
		distanceSail = Simulation._boat.GetComponent<MoveBoat>().camFollowDistance;
		FOV = Simulation._camera_inner.fieldOfView;
		transform.position = target.TransformPoint( 0.0f, camera_height_sail, distanceSail );
		transform.rotation = Quaternion.LookRotation( target.position - transform.position, target.up );
	}
	public virtual void FixedUpdate() {
		target = Simulation._hero_spawn_point.transform;
		if (!Simulation._mode_menu) FOV -= Input.GetAxis( "Mouse ScrollWheel" ) * zoomSpeed;
		FOV = Mathf.Clamp( FOV, min_distance, max_distance );
		Simulation._camera_inner.fieldOfView = Mathf.Lerp( Simulation._camera_inner.fieldOfView, FOV, Time.deltaTime * damping );
		// The clamp above makes FOV exactly min_distance once it is zoomed far enough, so this
		// equality can hold. For example, FOV 27 with a scroll of 0.1 × 25 gives 24.5, which is
		// clamped to 25.
		if (FOV == min_distance)  {
			Cameras.SelectCamera( 0 );
			enabled = false;
		}
		if (Input.GetMouseButton(0) && !Simulation._mode_menu)  {
			camera_height_sail -= Input.GetAxis( "Mouse Y" );
		}
		camera_height_sail = Mathf.Clamp( camera_height_sail, yMinLimit, yMaxLimit );
		wantedPosition = target.TransformPoint( 0.0f, camera_height_sail, distanceSail );
		tr.position = Vector3.Lerp( tr.position, wantedPosition, Time.deltaTime * damping );
		// Looks at a point 1.5 units above the target's origin.
		wantedRotation = Quaternion.LookRotation( target.position + new Vector3(0, 1.5f, 0) - tr.position, target.up );
		tr.rotation = Quaternion.Slerp( tr.rotation, wantedRotation, rotationDamping );
	}
	public virtual void OnDisable() {
		if (Simulation._camera_inner != null)  {
			Simulation._camera_inner.fieldOfView = 70;
			transform.position = target.TransformPoint( 0.0f, camera_height_sail, distanceSail );
			transform.rotation = Quaternion.LookRotation( target.position - transform.position, target.up );
		}
	}
}
