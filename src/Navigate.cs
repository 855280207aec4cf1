/*
 * Turns the apparent wind angle into a target boat speed, plays an in-irons sound and posts the
 * captain's sailing advice. OnEnable starts two coroutines. CalculateSpeed runs every waitTime
 * seconds and folds the wind angle to one side. It picks a band, interpolates between the per-band
 * speed tables indexed by _adjust_sail, writes Simulation._target_speed and calls
 * sailboat.adjust_sails(). It also sets CaptainSays, which captainAdvices reads every five seconds
 * to post a message while Simulation._captainAdvices is above zero. The static fields are shared
 * with other scripts and reset in Start.
 */
using UnityEngine;
using System.Collections;
using System.Runtime;

[System.Serializable]
public class Navigate : MonoBehaviour
{
    /// <summary>
    /// Speed tables, one entry per sail setting; _adjust_sail indexes all of them, so every array
    /// needs at least _adjust_sail + 1 entries.
    /// </summary>
    public float[] sail_Closehauled;
    public float[] sail_Closereach;
    public float[] sail_Beamreach;
    public float[] sail_Broadreach;
    public float[] sail_Downwind;
    public float[] sail_Downwind_full;
    /// <summary>
    /// Target speed used whenever the folded wind angle is below 21.
    /// </summary>
    public float sail_inirons = 3.3f;

    [System.NonSerialized]
    public static float _new_sails_turn;
    [System.NonSerialized]
    public static int _sails_turn_direction;
    [System.NonSerialized]
    public static int _adjust_sail;
    [System.NonSerialized]
    public static int _boat_animation;
    public int CaptainSays;
    /// <summary>
    /// Holds a boxed int, so captainAdvices compares it with CaptainSays through Equals and not ==;
    /// the -1 set in Start never equals any CaptainSays value, so the first allowed pass posts a
    /// message.
    /// </summary>
    public object captainAdvices_last;

    private AudioSource inirons_snd;
    
    Sailboat sailboat;

    public void Start()
    {
        // Requires a child named "Audio - InIrons" with an AudioSource, or Find returns null and
        // this line throws.
        inirons_snd = transform.Find("Audio - InIrons").GetComponent<AudioSource>();
        sailboat = gameObject.GetComponent<Sailboat>();
        
        _new_sails_turn = 0;
        _sails_turn_direction = 1;
        _adjust_sail = 0;
        CaptainSays = 0;
        captainAdvices_last = -1;
        _boat_animation = 1;
    }

// ========= Calculate target speed ============
    public void OnEnable()
    {
        // Started by name, with the argument passed as waitTime; StopAllCoroutines in OnDisable
        // ends both loops, and re-enabling starts them again.
        StartCoroutine("CalculateSpeed", 0.5f); // periodically check to compare new speed
        StartCoroutine("captainAdvices", 5.0f);
    }

    public void OnDisable()
    {
        StopAllCoroutines(); // cancel CalculateSpeed()
    }
    /*
boat speed dependent upon:
  'true wind' direction relative to bow
  sailstrength(% unfurled)
  water resistance
*/

    public IEnumerator CalculateSpeed(float waitTime)
    {
        float s1 = 0;                // min and max sailstrength
        float s2 = 0;
        int temp_wind_angle = 0;

        // Runs until the component is disabled; each pass that is not skipped writes a new target
        // speed.
        while (true)
        {
            // waitTime is only required while speed is changed by intervals. If speed changes immediately,
            // then waitTime isn't necessary
            yield return new WaitForSeconds(waitTime);
 
            // This check uses temp_wind_angle from the previous pass because it is recomputed
            // further down; on the first pass it is still 0, so the sound starts.
            if(temp_wind_angle < 21)
            {
                if (!inirons_snd.isPlaying)
                {
                    inirons_snd.Play();   
                }
            }
            else {
                if (inirons_snd.isPlaying)
                {
                    inirons_snd.Stop();   
                }
            }

            // While the break button is held, the angle, animation and speed are left as they
            // were, but the sound check above still runs.
            if(Input.GetButton("Break (Sailboats)"))
            {
                continue;
            }

            // Animation values above 9 suspend all sail and speed updates; this method itself only
            // sets 0, 1 or 2.
            if(_boat_animation > 9)
            {
                continue;
            }

            // ========= Turn sails when tacking
            if (Weather._apparent_wind > 180)
            {
                if (_boat_animation == 2 || _boat_animation == 0)
                {
                    _boat_animation = 1;
                }

                // Mirrors wind from the other side, so 300 becomes 60 and both tacks share the
                // same bands.
                temp_wind_angle = 360 - Weather._apparent_wind;     //reset temp_wind_angle
                // Runs only on the pass where the wind crosses sides: the sail turn flips sign and
                // Sailboat._tuck records the side once, then the direction is latched so later
                // passes on the same side do not flip again.
                if(_sails_turn_direction == 1) {
                    _new_sails_turn = -_new_sails_turn;
                    Sailboat._tuck = 1;

                }

                _sails_turn_direction = -1;
            }
            else
            {
                if (_boat_animation == 1 || _boat_animation == 0)
                {
                    _boat_animation = 2;
                }

                temp_wind_angle = Weather._apparent_wind;           //reset temp_wind_angle
                // Mirror of the tack above for the wind returning to the 0-180 side, with _tuck
                // set to -1.
                if(_sails_turn_direction == -1) {
                    _new_sails_turn = -_new_sails_turn;
                    Sailboat._tuck = -1;
                }

                _sails_turn_direction = 1;
            }

            // ========= Evaluate new target sail speed
            if (temp_wind_angle < 21)   
            {
                // In Irons                                         
                _boat_animation = 0;
                // Angles 0-20 are caught here first, so the later close-hauled test starting at 20
                // in effect begins at 21.
                CaptainSays = 0;
                Simulation._target_speed = this.sail_inirons;
                sailboat.adjust_sails();

            }
            else
            {
                if (temp_wind_angle > 150 && temp_wind_angle <= 180)   // Run: 150 - 180 -> sail Downwind
                {
                    CaptainSays = 1;
                    // The run band interpolates from the Downwind table at 150 to Downwind_full at
                    // 180; when s1 equals s2 only the first formula runs and the target is s1.
                    s1 = sail_Downwind[_adjust_sail];                       // speed at 150 degrees
                    s2 = sail_Downwind_full[_adjust_sail];                  // speed at 180 degrees
                    // ========= accelerating 
                    if( !(s2 < s1) )  // if( s2 > s1 )
                        Simulation._target_speed = s1 + ( (temp_wind_angle - 150f) * (s2 - s1) / 30f );

                    // ========= decelerating 
                    if( !(s1 <= s2 ) )  // if( s1 > s2 )
                        Simulation._target_speed = s1 - ( (temp_wind_angle - 150f) * (s1 - s2) / 30f );
                    
                    sailboat.adjust_sails();

               } 
               else if (temp_wind_angle >= 20 && temp_wind_angle <= 55)   // Close Hauled: 20 - 55 -> sail Closehaul - close reach
                {
                    CaptainSays = 2;
                    // Both branches below compute the same straight line from s1 to s2 over 35
                    // degrees. This line only matters when s1 equals s2, where neither branch
                    // runs. For example, s1 = 4, s2 = 6 at 40 degrees gives 4 + 20 * 2 / 35 =
                    // 5.14.
                    Simulation._target_speed = sail_Closehauled[_adjust_sail];

                    s1 = sail_Closehauled[_adjust_sail];                    // speed at 20 degrees
                    s2 = sail_Closereach[_adjust_sail];                     // speed at 55 degrees
                    // ========= accelerating 
                    if( !(s2 < s1) )  // if( s2 > s1 )
                        Simulation._target_speed = s1 + ( (temp_wind_angle - 20f) * (s2 - s1) / 35f );
                    else       // if( s2 <= s1 )
                    {
                        // ========= decelerating 
                        if( !(s2 >= s1 ) )  // if( s1 > s2 )
                            Simulation._target_speed = s1 - ( (temp_wind_angle - 20f) * (s1 - s2) / 35f );
                    }

                    sailboat.adjust_sails();
                

                }
                else if(temp_wind_angle > 55 && temp_wind_angle <= 80)  // sail Closehaul - close reach - beamreach 
                {
                    CaptainSays = 3;

                    // Interpolates over 25 degrees: at 67.5 the target is halfway between
                    // Closereach and Beamreach.
                    s1 = sail_Closereach[_adjust_sail];                     // speed at 55 degrees
                    s2 = sail_Beamreach[_adjust_sail];                      // speed at 80 degrees
                    // ========= accelerating 
                    if( !(s2 < s1) )  // if( s2 > s1 )
                        Simulation._target_speed = s1 + ( (temp_wind_angle - 55f) * (s2 - s1) / 25f );
                    else       // if( s2 <= s1 )
                    {
                        // ========= decelerating 
                        if( !(s2 >= s1 ) )  // if( s1 > s2 )
                            Simulation._target_speed = s1 - ( (temp_wind_angle - 55f) * (s1 - s2) / 25f );
                    }

                    sailboat.adjust_sails();


                }
                else if (temp_wind_angle > 80 && temp_wind_angle <= 110)     // sail beamreach - broadreach 
                {
                    CaptainSays = 4;

                    // Interpolates over 30 degrees, from Beamreach at 80 to Broadreach at 110.
                    s1 = sail_Beamreach[_adjust_sail];                      // speed at 80 degrees
                    s2 = sail_Broadreach[_adjust_sail];                     // speed at 110 degrees
                    // ========= accelerating 
                    if( !(s2 < s1) )  // if( s2 > s1 )
                        Simulation._target_speed = s1 + ( (temp_wind_angle - 80f) * (s2 - s1) / 30f );
                    else       // if( s2 <= s1 )
                    {
                        // ========= decelerating 
                        if( !(s2 >= s1 ) )  // if( s1 > s2 )
                            Simulation._target_speed = s1 - ( (temp_wind_angle - 80f) * (s1 - s2) / 30f );
                    }

                    sailboat.adjust_sails();


                }
                else if (temp_wind_angle > 110 && temp_wind_angle <= 150)     // sail broadreach - downwind 
                {
                    CaptainSays = 5;

                    // Interpolates over 40 degrees, the widest band; at 130 the target is halfway
                    // between Broadreach and Downwind. An angle that fits no band leaves the
                    // previous target speed unchanged.
                    s1 = sail_Broadreach[_adjust_sail];                      // speed at 110 degrees
                    s2 = sail_Downwind[_adjust_sail];                        // speed at 150 degrees
                    // ========= accelerating 
                    if( !(s2 < s1) )  // if( s2 > s1 )
                        Simulation._target_speed = s1 + ( (temp_wind_angle - 110f) * (s2 - s1) / 40f );

                    // ========= decelerating 
                    else if( !(s1 <= s2 ) )  // if( s1 > s2 )
                        Simulation._target_speed = s1 - ( (temp_wind_angle - 110f) * (s1 - s2) / 40f );

                    sailboat.adjust_sails();
                }
            }
        }
    }

    public IEnumerator captainAdvices(float waitTime)
    {
        // The condition is checked before each wait, so the coroutine ends for good once the
        // counter reaches zero, and does not run at all if it starts at zero.
        while (Simulation._captainAdvices > 0)
        {
            // waitTime is only required while speed is changed by intervals. If speed changes immediately,
            // then waitTime isn't necessary
            yield return new WaitForSeconds(waitTime);

            // While paused, docking, in port, diving or on a mission (_missionId other than -1),
            // no advice is posted and the counter is not spent.
            if (Pause._IsGamePaused)
            {
                continue;
            }

            if (Simulation._mode_docking)
            {
                continue;
            }

            if(Simulation._mode_port) {
                continue;
            }

            if (Simulation._missionId != -1)
            {
                continue;
            }

            if(Simulation._mode_dive) {
                continue;
            }

            // Only a change of sailing band costs one advice, so staying in one band posts a
            // single message.
            if(!Equals(captainAdvices_last, CaptainSays))                  // don't publish msg if was already before
            {
                Simulation._captainAdvices--;                       //every start decrease Advices
                captainAdvices_last = CaptainSays; 
                show_CaptainWarning();
            }    
        }
        yield break;
    }

    public void show_CaptainWarning()
    {
        if(CaptainSays == 0)
            Simulation.Messages_inst.AddMessage("Master: <color=#FFFFFFA0>You're in irons!</color>");         // == 0
        else if (CaptainSays == 1)
            Simulation.Messages_inst.AddMessage("Master: <color=#FFFFFFA0>Sails to run!</color>");                // == 1
        else if (CaptainSays == 2)
            Simulation.Messages_inst.AddMessage("Master: <color=#FFFFFFA0>Trim the sails closehauled!</color>");  // == 2
        else if (CaptainSays == 3) {
            // In band 3, setting index 2 counts as correct and posts nothing; higher indexes ask
            // to trim, lower ones to sheet out.
            if(_adjust_sail > 2)                            // == 3
                Simulation.Messages_inst.AddMessage("Master: <color=#FFFFFFA0>Trim the sails a bit more!</color>");    
            if(_adjust_sail < 2)
                Simulation.Messages_inst.AddMessage("Master: <color=#FFFFFFA0>Sheet out a bit on the sails!</color>");    
        }   
        else if (CaptainSays == 4) {
            // In band 4, setting index 3 is the silent one.
            if(_adjust_sail > 3)                            // == 4
                Simulation.Messages_inst.AddMessage("Master: <color=#FFFFFFA0>Trim the sails a bit more!</color>");    
            if(_adjust_sail < 3)
                Simulation.Messages_inst.AddMessage("Master: <color=#FFFFFFA0>Sheet out a bit on the sails!</color>");    
        }
        else if (CaptainSays == 5)                          // == 5
            Simulation.Messages_inst.AddMessage("Master: <color=#FFFFFFA0>Sheet out on the sails!</color>");    

    }

    public void Main()
    {
    }

}
