/*
 * Follows the character in the static cameraTarget, which Update uses without a check, so it must
 * be set first. The camera aims for a point camera_height above the character and
 * distanceFromCharacter along its local z. On enable the camera detaches from its parent, then
 * slides toward that point each frame. While more than 0.5 units away it just faces the character
 * and FOV is forced to 50. Once close, a left-button drag turns it and the scroll wheel zooms
 * within min_distance..max_distance. Its collider is a trigger while enabled.
 */
using UnityEngine;
[System.Serializable] public class CameraFollowCharacter : MonoBehaviour {
	[System.NonSerialized] public static Transform cameraTarget;
	public float distanceFromCharacter;
	public float characterHeight;
	public float camera_height;
	public float damping;
	public float minimumX;
	public float maximumX;
	public float minimumY;
	public float maximumY;
	public float sensitivityX;
	public float sensitivityY;
	private float rotationX;
	private float rotationY;
	private Quaternion originalRotation;
	private Quaternion xQuaternion;
	private Quaternion yQuaternion;
	public float min_distance;
	public float max_distance;
	public float FOV;
	public float zoomSpeed;
	public float zoomDamping;
	public float smoothTime;
	public CameraFollowCharacter() {
		distanceFromCharacter = 2f;
		characterHeight = 1.1f;
		camera_height = 1.5f;
		damping = 5f;
		minimumX = -360;
		maximumX = 360;
		minimumY = -30f;
		maximumY = 30f;
		sensitivityX = 1.5f;
		sensitivityY = 1.5f;
		min_distance = 25f;
		max_distance = 80f;
		FOV = 70f;
		zoomSpeed = 35f;
		zoomDamping = 3f;
		smoothTime = 4f;
	}
	public virtual void OnEnable() {
		collider.isTrigger = true;
		// Unparenting lets the Lerp in Update move the camera in world space without a parent
		// carrying it.
		transform.parent = null;
	}
	public virtual void OnDisable() {
		collider.isTrigger = false;
		if (Simulation._camera_inner != null) Simulation._camera_inner.fieldOfView = 70;
	}
	public virtual void Update() {
		if (!Simulation._mode_menu) FOV -= Input.GetAxis( "Mouse ScrollWheel" ) * zoomSpeed;
		FOV = Mathf.Clamp( FOV, min_distance, max_distance );
		Simulation._camera_inner.fieldOfView = Mathf.Lerp( Simulation._camera_inner.fieldOfView, FOV, Time.deltaTime * zoomDamping );
		Vector3 wantedPosition = cameraTarget.TransformPoint( 0, camera_height, distanceFromCharacter );
		transform.position = Vector3.Lerp( transform.position, wantedPosition, Time.deltaTime * damping );
		// Turning eases at rate 1 while the camera settles and at rate 4 during a drag, so mouse
		// turns respond faster.
		smoothTime = 1;
		if (Vector3.Distance( transform.position, wantedPosition ) < 0.5f)  {
			if (Input.GetMouseButton(0) && !Simulation._mode_menu)  {
				smoothTime = 4;
				rotationX += Input.GetAxis( "Mouse X" ) * sensitivityX;
				rotationY += Input.GetAxis( "Mouse Y" ) * sensitivityY;
				rotationY = Mathf.Clamp( rotationY, minimumY, maximumY );
			}
		}
		else  {
			// Aims from the wanted spot rather than the current one, so the heading is already
			// right on arrival; pitch is reset to level.
			Quaternion wantedRotation = Quaternion.LookRotation( cameraTarget.position - wantedPosition );
			rotationX = wantedRotation.eulerAngles.y;
			rotationY = 0;
			FOV = 50;
		}
		float yaw;
		yaw = Mathf.LerpAngle( transform.localEulerAngles.y, rotationX, Time.smoothDeltaTime * smoothTime );
		Vector3 v = transform.localEulerAngles;
		v.y = yaw;
		transform.localEulerAngles = v;
		float pitch;
		pitch = Mathf.LerpAngle( transform.localEulerAngles.x, -rotationY, Time.smoothDeltaTime * smoothTime );
		Vector3 e = transform.localEulerAngles;
		e.x = pitch;
		transform.localEulerAngles = e;
	}
	public virtual float ClampAngle( float angle, float min, float max ) {
		if (!(angle >= -360f)) angle += 360f;
		if (!(angle <= 360f)) angle -= 360f;
		return Mathf.Clamp( angle, min, max );
	}
}
