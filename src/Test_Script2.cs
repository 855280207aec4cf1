/*
 * Applies throttle-scaled thrust along the body's local up axis to a Rigidbody, adds pitch and
 * roll torque from the Vertical and StraffeLeftRight axes, and pulls the body back toward upright.
 * Update adjusts the throttle from SwimUpDown and keeps it in 0..1. FixedUpdate reads that
 * throttle for every force and for the levelling speed.
 */
using System;
using UnityEngine;

[Serializable]
public class Test_Script2 : MonoBehaviour
{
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

    public Test_Script2()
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
        // Here y is 0, so steering never makes yaw torque. Each component scales with max_Force
        // times throttle: full Vertical at 0.7 gives 0.5 * 22241.107 * 0.7 ≈ 7784 about local x.
        Vector3 steering = new Vector3(Input.GetAxis("Vertical") * forward_Torque_Multiplier, 0f, (0f - Input.GetAxis("StraffeLeftRight")) * sideways_Torque_Multiplier);
        torque += steering * max_Force * swim_Velocity;
        rigidbody.AddRelativeForce(Vector3.up * max_Force * swim_Velocity);
        print(max_Force + "  " + swim_Velocity);
        // Levelling is skipped once the body tips 80 degrees or more from world up. Below that it
        // slerps toward a yaw-only rotation at rate deltaTime * throttle * 2.
        if (!(Vector3.Angle(Vector3.up, transform.up) >= 80f))
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, transform.rotation.eulerAngles.y, 0f), Time.deltaTime * swim_Velocity * 2f);
        }
        rigidbody.AddRelativeTorque(torque);
    }

    public virtual void Update()
    {
        // This is the throttle that makes thrust match weight; the idle branch below lerps toward
        // it.
        float hoverVelocity = rigidbody.mass * Mathf.Abs(Physics.gravity.y) / max_Force;
        if (Input.GetAxis("SwimUpDown") != 0f)
        {
            // Each frame adds 0.001 per unit of input, so a full axis takes the throttle from 0.7
            // to 1 in 300 frames.
            swim_Velocity += Input.GetAxis("SwimUpDown") * 0.001f;
        }
        else
        {
            swim_Velocity = Mathf.Lerp(swim_Velocity, hoverVelocity, Time.deltaTime * Time.deltaTime * 5f);
        }
        // The clamp runs after both branches, so FixedUpdate always reads a throttle in 0..1.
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
