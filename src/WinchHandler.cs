/*
 * Handles sail winch input each frame while player damage is negative. Neutral Speed lowers or
 * raises the sails through Simulation's coroutines and sets anchoring, which holds target speed at
 * 0. Held buttons loosen or tighten the winch between 0 and 18.6, or brake the target speed down
 * to half the boat's maximum in reverse. winchIndicator is static and reset in OnEnable.
 */
using System;
using UnityEngine;

[Serializable]
public class WinchHandler : MonoBehaviour
{
    [NonSerialized]
    public static float winchIndicator;
    private float min_speed;
    private bool anchoring;

    public WinchHandler()
    {
    }

    public virtual void OnEnable()
    {
        winchIndicator = 0;
        anchoring = false;
        // Example: b_MaxSpeed 14 gives min_speed -7, the same as the fallback when no boat exists.
        if (Simulation._boat != null)
            min_speed = -1f * Simulation._boat.GetComponent<MoveBoat>().b_MaxSpeed / 2;
        else
            min_speed = -7;
    }

    public virtual void Update()
    {
        // Damage of zero or more skips all input and sets anchoring, so once input resumes the
        // speed stays at 0 until Neutral Speed raises the sails.
        if (Simulation._player_damage >= 0)
            anchoring = true;
        else
        {
            if (anchoring)
                Simulation._target_speed = 0;
            if (Input.GetButtonDown("Neutral Speed"))
                if (Simulation._target_speed != 0)
                {
                    Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.bringSailsDown());
                    Simulation.Functions_inst.Message_Help_Always(StartGame.str_tutorial_AlwaysG);
                    anchoring = true;
                }
                else
                {
                    Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.bringSailsUp());
                    anchoring = false;
                }
            else if (Input.GetButton("Loosen Sails") && winchIndicator > 0)
                mainsail_loose();
            else if (Input.GetButton("Firm Sails") && winchIndicator < 18.6f)
                mainsail_firm();
            else if (Input.GetButton("Break (Sailboats)"))
            {
                if (anchoring)
                    return;
                Simulation._target_speed -= 5f * Time.deltaTime;
                Simulation._target_speed = Mathf.Clamp(Simulation._target_speed, min_speed, 100);
            }
            else if (audio.isPlaying)
                audio.Stop();
        }
    }

    public virtual void mainsail_loose()
    {
        transform.Rotate(0, 350 * Time.deltaTime, 0);
        winchIndicator -= 4 * Time.deltaTime;
        Navigate._new_sails_turn -= Navigate._sails_turn_direction * 4 * Time.deltaTime;
        // The sail setting is the indicator divided by 3 and rounded, so near the 18.6 ceiling it
        // is 6.
        Navigate._adjust_sail = (int)Mathf.Round(winchIndicator / 3);
        if (!audio.isPlaying)
            audio.Play();
    }

    public virtual void mainsail_firm()
    {
        transform.Rotate(0, -350 * Time.deltaTime, 0);
        winchIndicator += 4 * Time.deltaTime;
        Navigate._new_sails_turn += Navigate._sails_turn_direction * 4 * Time.deltaTime;
        Navigate._adjust_sail = (int)Mathf.Round(winchIndicator / 3);
        if (!audio.isPlaying)
            audio.Play();
    }
    public virtual void Main() { }
}
