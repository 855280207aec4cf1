/*
 * Drives a Rigidbody with swimming-style thrust. Update turns the SwimUpDown and Horizontal axes
 * into a throttle held in 0..1 and a tail value. FixedUpdate reads both to push the body along its
 * local up axis, apply steering and tail torque, and ease it back toward upright.
 */
using System;
using UnityEngine;

[Serializable]
public class Test_Script : MonoBehaviour
{
    public GameObject main_GameObject;

    public GameObject tail_GameObject;

    public float max_Force;

    private float swim_Velocity;

    private float swim_Rotation;

    public float max_tail_Force;

    private float tail_Velocity;

    private float tail_Rotation;

    public float forward_Torque_Multiplier;

    public float sideways_Torque_Multiplier;

    [NonSerialized]
    public static float max_Velocity = 7200f;

    public float turn_Velocity;

    public Test_Script()
    {
        max_Force = 22241.107f;
        max_tail_Force = 15000f;
        forward_Torque_Multiplier = 0.5f;
        sideways_Torque_Multiplier = 0.5f;
        turn_Velocity = 1.8f;
    }

    public virtual void Start()
    {
        swim_Velocity = 0.7f;
    }

    public virtual void FixedUpdate()
    {
        Vector3 torque = default(Vector3);
        // Vertical pitches about local x and StraffeLeftRight rolls about local z, each halved by
        // the multipliers. The constant 1 on y adds a yaw torque equal to the thrust, which the
        // tail term below offsets.
        Vector3 steering = new Vector3(Input.GetAxis("Vertical") * forward_Torque_Multiplier, 1f, (0f - Input.GetAxis("StraffeLeftRight")) * sideways_Torque_Multiplier);
        torque += steering * max_Force * swim_Velocity;
        // Thrust follows local up: at throttle 0.7 it is 22241.107 * 0.7 ≈ 15569.
        rigidbody.AddRelativeForce(Vector3.up * max_Force * swim_Velocity);
        print(max_Force + "  " + swim_Velocity);
        // Levelling runs only while local up is within 80 degrees of world up. It slerps toward
        // the same heading with no pitch or roll, and turns faster at higher throttle.
        if (!(Vector3.Angle(Vector3.up, transform.up) >= 80f))
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, transform.rotation.eulerAngles.y, 0f), Time.deltaTime * swim_Velocity * 2f);
        }
        // tail_Velocity * max_tail_Force is max_Force * throttle minus 15000 * 1.8 * Horizontal.
        // With no Horizontal input the steering yaw nearly cancels; full input leaves about 27000
        // of yaw.
        torque -= Vector3.up * max_tail_Force * tail_Velocity;
        rigidbody.AddRelativeTorque(torque);
    }

    public virtual void Update()
    {
        // This is the throttle at which thrust equals weight: mass 1000 under gravity 9.81 gives
        // 9810 / 22241.107 ≈ 0.44.
        float hoverVelocity = rigidbody.mass * Mathf.Abs(Physics.gravity.y) / max_Force;
        float tailBalance = max_Force * swim_Velocity / max_tail_Force;
        if (Input.GetAxis("SwimUpDown") != 0f)
        {
            swim_Velocity += Input.GetAxis("SwimUpDown") * 0.001f;
        }
        else
        {
            // With no vertical input the throttle eases toward hover. The factor deltaTime squared
            // times 5 is only 0.002 at 0.02 s per frame.
            swim_Velocity = Mathf.Lerp(swim_Velocity, hoverVelocity, Time.deltaTime * Time.deltaTime * 5f);
        }
        tail_Velocity = tailBalance - turn_Velocity * Input.GetAxis("Horizontal");
        if (swim_Velocity > 1f)
        {
            swim_Velocity = 1f;
        }
        else if (swim_Velocity < 0f)
        {
            swim_Velocity = 0f;
        }
    }

    public void Main()
    {
    }
}
