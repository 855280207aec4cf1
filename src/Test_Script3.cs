/*
 * Flies a Rigidbody from the mouse and keys. Update turns mouse movement into small local
 * rotations and sets velocity along the body's facing while W or S is held. It writes
 * rigidbody.rotation and rigidbody.velocity directly instead of adding forces. Start stores the
 * starting rotation in initialRot.
 */
using System;
using UnityEngine;

[Serializable]
public class Test_Script3 : MonoBehaviour
{
	public Quaternion initialRot;
	public int forwardSpeed;
	public int riseSpeed;
	public int boostSpeed;
	public int fwd_AmbientSpeed;
	public int bck_AmbientSpeed;
	public int RotationSpeed;
	public int straffeSpeed;
	public float max_Force;

	public Test_Script3()
	{
		forwardSpeed = 20;
		riseSpeed = 10;
		boostSpeed = 40;
		fwd_AmbientSpeed = 20;
		bck_AmbientSpeed = -10;
		RotationSpeed = 70;
		straffeSpeed = 40;
		max_Force = 22241.107f;
	}

	public virtual void Start()
	{
		initialRot = transform.rotation;
	}

	public virtual void Update()
	{
		Quaternion quaternion = Quaternion.identity;
		float tilt = 0f;
		float turn = 0f;
		Vector3 vector = Vector3.forward;
		if (Input.GetAxis("Mouse X") != 0f)
		{
			// Mouse X yaws by turn and rolls the opposite way by tilt, both scaled by frame time.
			// Tilt is clamped to one degree per frame.
			tilt = Input.GetAxis("Mouse X") * (Time.deltaTime * (float)straffeSpeed);
			turn = Input.GetAxis("Mouse X") * (Time.deltaTime * (float)RotationSpeed);
			tilt = Mathf.Clamp(tilt, -1f, 1f);
			quaternion.eulerAngles = new Vector3(0f, turn, 0f - tilt);
			// Multiplying on the right applies the rotation in the body's local axes.
			rigidbody.rotation = rigidbody.rotation * quaternion;
		}
		if (Input.GetAxis("Mouse Y") != 0f)
		{
			// Mouse Y pitches at twice the strafe scale, clamped to one degree per frame, and also
			// yaws by turn.
			tilt = Input.GetAxis("Mouse Y") * (Time.deltaTime * (float)straffeSpeed * 2f);
			tilt = Mathf.Clamp(tilt, -1f, 1f);
			turn = Input.GetAxis("Mouse Y") * (Time.deltaTime * (float)RotationSpeed);
			quaternion.eulerAngles = new Vector3(0f - tilt, turn, 0f);
			rigidbody.rotation = rigidbody.rotation * quaternion;
		}
		if (Input.GetKey(KeyCode.W))
		{
			vector = rigidbody.rotation * vector;
			// Velocity is assigned, replacing the current one: at speed 20 and 0.016 s per frame
			// the body moves 0.32 along its forward axis.
			rigidbody.velocity = vector * (Time.deltaTime * (float)fwd_AmbientSpeed);
		}
		if (Input.GetKey(KeyCode.S))
		{
			vector = rigidbody.rotation * vector;
			// bck_AmbientSpeed is -10, so S drives the body along its backward direction.
			rigidbody.velocity = vector * (Time.deltaTime * (float)bck_AmbientSpeed);
		}
	}

	public void Main()
	{
	}
}
