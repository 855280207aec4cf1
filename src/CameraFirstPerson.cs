/*
 * Puts the camera at a seat on the hero spawn point chosen by boat type and lets the player look
 * around from there. OnEnable picks positionCamera, widens the view to 80, shortens the near clip
 * plane, and makes the boat's rigidbody interpolate and the camera collider a trigger; OnDisable
 * undoes these. Each Update puts the camera back on the seat. A held left button turns the view,
 * and once it is released the view eases back toward the boat's heading. After a half-second wait,
 * checkZoom hands over to camera 2 through Cameras.SelectCamera as soon as the scroll wheel moves
 * outside menu mode.
 */
using UnityEngine;
using System.Collections;
[System.Serializable] public class CameraFirstPerson : MonoBehaviour {
	private Transform tr;
	private Transform hero_target;
	private Transform boat_target;
	private Vector3 wantedAngles;
	public Vector3 positionCamera;
	public float sensitivityX;
	public float sensitivityY;
	public float minimumX;
	public float maximumX;
	public float minimumY;
	public float maximumY;
	public float rotationX;
	public float rotationY;
	public float damping;
	public float smoothTime;
	private float timeleft;
	public CameraFirstPerson() {
		sensitivityX = 5;
		sensitivityY = 5;
		minimumX = -360f;
		maximumX = 360f;
		minimumY = -60f;
		maximumY = 60f;
		damping = 1.5f;
		smoothTime = 4f;
	}
	public virtual void OnEnable() {
		tr = transform;
		hero_target = Simulation._hero_spawn_point.transform;
		boat_target = Simulation._boat.transform;
		// Boat types 0, 1 and 2 each have their own seat offset in the spawn point's local space;
		// every other value uses the last one.
		if (Simulation._boat_type == 0) positionCamera = new Vector3(0, 1.5f, 0.25f); else if (Simulation._boat_type == 1) positionCamera = new Vector3(0, 1.85f, -0.5f); else if (Simulation._boat_type == 2) positionCamera = new Vector3(-0.76f, 1.71f, -1); else positionCamera = new Vector3(0, 1.7f, -0.88f);
		Simulation._boat.rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		Simulation._camera.collider.isTrigger = true;
		tr.position = hero_target.TransformPoint( positionCamera );
		tr.localEulerAngles = new Vector3( 0, Simulation._boat.transform.localEulerAngles.y, 0 );
		Simulation._camera_inner.fieldOfView = 80;
		if (Simulation._boat_type == 0) Simulation._camera_inner.nearClipPlane = 0.05f; else Simulation._camera_inner.nearClipPlane = 0.1f;
		rotationX = 0;
		rotationY = 0;
		StartCoroutine( "checkZoom", 0.5f );
	}
	public virtual void Update() {
		// Reapplied every frame before any turning, so the camera stays on the moving seat while
		// rotation is handled separately.
		tr.position = hero_target.TransformPoint( positionCamera );
		// A press starts a 0.3 s delay. Dragging turns the view only after the button has been
		// held longer than that, so short clicks leave it still. The turn starts from the current view.
		if (Input.GetMouseButtonDown(0))  {
			timeleft = 0.3f;
			rotationX = tr.localEulerAngles.y;
		}
		else  {
			timeleft -= Time.deltaTime;
			if (Input.GetMouseButton(0))  {
				if (!(timeleft >= 0))  {
					if (!Simulation._mode_menu)  {
						rotationX += Input.GetAxis( "Mouse X" ) * sensitivityX;
						rotationY += Input.GetAxis( "Mouse Y" ) * sensitivityY;
						rotationY = Mathf.Clamp( rotationY, minimumY, maximumY );
						float yaw;
						yaw = Mathf.LerpAngle( tr.localEulerAngles.y, rotationX, Time.smoothDeltaTime * smoothTime );
						Vector3 v = tr.localEulerAngles;
						v.y = yaw;
						tr.localEulerAngles = v;
						float pitch;
						pitch = Mathf.LerpAngle( tr.localEulerAngles.x, -rotationY, Time.smoothDeltaTime * smoothTime );
						Vector3 e = tr.localEulerAngles;
						e.x = pitch;
						tr.localEulerAngles = e;
					}
				}
			}
			else  {
				// Aims at a point 5 units ahead of the boat using the boat's up, so the view
				// levels with the deck; each frame it closes a deltaTime fraction of the gap.
				Vector3 wantedPos = boat_target.TransformPoint( 0, 0, 5 );
				Quaternion wantedRotation = Quaternion.LookRotation( wantedPos - boat_target.position, boat_target.up );
				tr.rotation = Quaternion.Slerp( tr.rotation, wantedRotation, Time.deltaTime );
			}
		}
	}
	public virtual IEnumerator checkZoom( float wait_time ) {
		yield return new WaitForSeconds(wait_time);
		while (true)         {
			yield return null;
			if (Simulation._mode_menu)			    {
			}
			else if (Input.GetAxis( "Mouse ScrollWheel" ) != 0)             {
				Cameras.SelectCamera( 2 );
				// Disabling this script stops this coroutine through OnDisable, which also
				// restores the camera settings.
				enabled = false;
			}
		}
	}
	public virtual void OnDisable() {
		StopAllCoroutines();
		// When either the inner camera or the boat is null, nothing is reset.
		if (Simulation._camera_inner == null) return;
		if (Simulation._boat == null) return;
		Simulation._camera_inner.fieldOfView = 70;
		Simulation._camera_inner.nearClipPlane = 0.2f;
		Simulation._camera.collider.isTrigger = false;
		Simulation._boat.rigidbody.interpolation = RigidbodyInterpolation.None;
	}
	public virtual float ClampAngle( float angle, float min, float max ) {
		if (!(angle >= -360f)) angle += 360f;
		if (!(angle <= 360f)) angle -= 360f;
		return Mathf.Clamp( angle, min, max );
	}
}
