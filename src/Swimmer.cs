/*
 * Physics-based swimmer. The up arrow pushes the rigidbody up and forward, and the down arrow
 * pushes it the opposite way. Mouse movement accumulates yaw and pitch angles that are applied on
 * top of the starting rotation.
 */
using UnityEngine;

[System.Serializable]
public class Swimmer : MonoBehaviour
{
	public int swimForwardSpeed;
	public int swimUpSpeed;
	public int turnSensitivity;
	float rotationX;
	float rotationY;
	Quaternion originalRotation;

	public Swimmer()
	{
		swimForwardSpeed = 3;
		swimUpSpeed = 2;
		turnSensitivity = 6;
	}

	public virtual void Start()
	{
		originalRotation = transform.localRotation;
	}

	public virtual void FixedUpdate()
	{
		if (Input.GetKey(KeyCode.UpArrow))
		{
			rigidbody.AddForce(transform.up * swimUpSpeed);
			rigidbody.AddForce(transform.forward * swimForwardSpeed);
		}

		if (Input.GetKey(KeyCode.DownArrow))
		{
			rigidbody.AddForce(transform.up * -swimUpSpeed);
			rigidbody.AddForce(transform.forward * -swimForwardSpeed);
		}
		rotationX += Input.GetAxis("Mouse X") * turnSensitivity;
		rotationY += Input.GetAxis("Mouse Y") * turnSensitivity;

		Quaternion xQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);
		Quaternion yQuaternion = Quaternion.AngleAxis(rotationY, Vector3.left);

		// The angles accumulate without limits, and the rotation is rebuilt from the original each
		// step rather than added to the current one.
		transform.localRotation = originalRotation * xQuaternion * yQuaternion;

	}
}
