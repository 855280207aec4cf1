/*
 * Swimming controller that turns and moves its transform every frame from the Vertical and
 * Horizontal axes and the Fire buttons. Pitch and roll feed the helper values rightleftsoft,
 * divesalto and diveblocker, which scale later turns. The static Swim_groundtrigger.triggered
 * switches between direct yaw (1) and roll-driven yaw with auto-levelling and speed control (0).
 * Speed drifts toward speed_neutral when neither Fire button is held, drives forward motion and an
 * upward lift, and height is capped at -3.
 */
using UnityEngine;

[System.Serializable]
public class Swim2 : MonoBehaviour
{

	public int crashforce;
	int rotationx;
	float rotationy;
	float rotationz;
	float positionx;
	float positiony;
	float positionz;
	public float speed;
	public float uplift;
	public float pseudogravitation;
	public float rightleftsoft;
	public float rightleftsoftabs;
	public float divesalto;
	public float diveblocker;
	public float speed_neutral;
	public float speed_min;
	public float speed_max;
	public float rotate_updown;
	public float rotate_leftright;

	public Swim2()
	{
		pseudogravitation = -0.3f;
		speed_neutral = 400;
		speed_min = 300;
		speed_max = 500;
		rotate_updown = 80;
		rotate_leftright = 30;
	}

	public virtual void Update()
	{
		// Euler angles are read once per frame, so every check below uses the values from before
		// this frame's rotations. x is truncated to an int.
		rotationx = (int)transform.eulerAngles.x;
		rotationy = transform.eulerAngles.y;
		rotationz = transform.eulerAngles.z;
		positionx = transform.position.x;
		positiony = transform.position.y;
		positionz = transform.position.z;

		if (Input.GetAxis("Vertical") <= 0 && speed > speed_min)
			transform.Rotate(Input.GetAxis("Vertical") * Time.deltaTime * rotate_updown * 0.4f, 0, 0);
		if (Input.GetAxis("Vertical") > 0 && speed > speed_min)
			transform.Rotate((0.8f - divesalto) * (Input.GetAxis("Vertical") * Time.deltaTime * rotate_updown), 0, 0);
		if (Swim_groundtrigger.triggered == 1)
			transform.Rotate(0, Input.GetAxis("Horizontal") * Time.deltaTime * rotate_leftright, 0, Space.World);
		if (Swim_groundtrigger.triggered == 0)
			transform.Rotate(0, Time.deltaTime * rotate_leftright * rightleftsoft, 0, Space.World);
		if (Swim_groundtrigger.triggered == 0)
			transform.Rotate(0, 0, Time.deltaTime * 100 * (1 - rightleftsoftabs - diveblocker) * Input.GetAxis("Horizontal") * -1);
		if (Input.GetAxis("Horizontal") <= 0 && rotationz > 0 && rotationz < 90)
			rightleftsoft = rotationz * 2.2f / 100 * -1;
		if (Input.GetAxis("Horizontal") >= 0 && rotationz > 270)
			rightleftsoft = 7.92f - rotationz * 2.2f / 100;
		if (rightleftsoft > 1)
			rightleftsoft = 1;
		if (rightleftsoft < -1)
			rightleftsoft = -1;
		if (rightleftsoft > -0.01f && rightleftsoft < 0.01f)
			rightleftsoft = 0;
		rightleftsoftabs = Mathf.Abs(rightleftsoft);
		if (rotationx < 90)
			divesalto = (float)rotationx / 50;
		if (rotationx > 90)
			divesalto = -0.2f;
		if (rotationx < 90)
			diveblocker = (float)rotationx / 100;
		else
			diveblocker = 0;
		if (rotationz < 180 && Input.GetAxis("Horizontal") > 0)
			transform.Rotate(0, 0, rightleftsoft * Time.deltaTime * 40);
		if (rotationz > 180 && Input.GetAxis("Horizontal") < 0)
			transform.Rotate(0, 0, rightleftsoft * Time.deltaTime * 40);
		if (!Input.GetButton("Horizontal"))
		{
			if (rotationz < 135)
				transform.Rotate(0, 0, rightleftsoftabs * Time.deltaTime * -50);
			if (rotationz > 225)
				transform.Rotate(0, 0, rightleftsoftabs * Time.deltaTime * 50);
		}
		if (!Input.GetButton("Vertical") && Swim_groundtrigger.triggered == 0)
		{
			if (rotationx > 0 && rotationx < 180)
				transform.Rotate(Time.deltaTime * -30, 0, 0);
			if (rotationx > 0 && rotationx > 180)
				transform.Rotate(Time.deltaTime * 30, 0, 0);
		}
		// At the neutral speed of 400, the body moves 400 / 20 = 20 units per second along its
		// forward axis.
		transform.Translate(0, 0, speed / 20 * Time.deltaTime);
		if (Swim_groundtrigger.triggered == 0 && Input.GetButton("Fire1") && speed < speed_max)
			speed += Time.deltaTime * 10;
		if (Swim_groundtrigger.triggered == 0 && Input.GetButton("Fire2") && speed > speed_min)
			speed -= Time.deltaTime * 10;
		if (speed < 0)
			speed = 0;
		if (!Input.GetButton("Fire1") && !Input.GetButton("Fire2") && speed > speed_min && speed < speed_neutral)
			speed += Time.deltaTime * 10;
		if (!Input.GetButton("Fire1") && !Input.GetButton("Fire2") && speed > speed_min && speed > speed_neutral)
			speed -= Time.deltaTime * 10;
		// Lift uses the previous frame's uplift (0.5 * speed) along local up, and the value is
		// refreshed only afterwards.
		transform.Translate(0, uplift * Time.deltaTime / 10, 0);
		uplift = 0.5f * speed;
		if (speed <= speed_neutral && Swim_groundtrigger.triggered == 0)
			transform.Translate(0, pseudogravitation * Time.deltaTime / 10, 0);
		// The check uses the height read at the start of the frame, so the -3 cap applies only
		// when the body began the frame above it.
		if (positiony > -3)
		{
			Vector3 pos = transform.position;
			pos.y = -3;
			transform.position = pos;
		}

	}
	public virtual void OnCollisionEnter(Collision collision)
	{
	}
}
