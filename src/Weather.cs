/*
 * Drives wind and waves from the hourly forecast arrays in TimeOfDay through two coroutines. Every
 * 5 seconds calculateWind steps the wind angle toward the forecast, sets speed and boost, and
 * picks a target wave scale and choppiness from speed bands. Every 0.1 seconds updateWind
 * recomputes apparent wind against the boat heading and eases Ocean.scale toward that target
 * unless manual waves are on. Results are shared through static fields.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class Weather : MonoBehaviour
{
    public bool manualWaves;
    public float manualScale;
    [NonSerialized]
    public static int _wind_speed;
    [NonSerialized]
    public static int _wind_angle;
    [NonSerialized]
    public static int _apparent_wind;
    [NonSerialized]
    public static float _weather_boost;
    private float temp_old_scale;
    private float temp_new_scale;
    private int currentHour;

    public Weather()
    {
        manualScale = 0.5f;
    }

    public virtual void Start()
    {
        Ocean.scale = 0.05f;
        temp_new_scale = Ocean.scale;
        temp_old_scale = Ocean.scale;
        // Started by name so OnDisable can stop them with the same strings.
        StartCoroutine("updateWind", 0.1f);
        StartCoroutine("calculateWind", 5f);
    }

    public virtual IEnumerator updateWind(float waitTime)
    {
        yield return new WaitForSeconds(1f);
        while (true)
        {
            yield return new WaitForSeconds(waitTime);
            calculate_apparent_wind();
            if (manualWaves)
            {
                Ocean.choppy_scale = 0.5f;
                Ocean.scale = manualScale;
            }
            else
            {
                // The two checks leave a 0.01 dead band around the target, so the scale settles
                // instead of stepping back and forth.
                if (temp_old_scale > temp_new_scale + 0.01f)
                {
                    temp_old_scale -= 0.1f * Time.deltaTime;
                }

                if (temp_old_scale + 0.01f < temp_new_scale)
                {
                    temp_old_scale += 0.1f * Time.deltaTime;
                }

                Ocean.scale = temp_old_scale;
            }
        }
    }
    public virtual void OnDisable()
    {
        StopCoroutine("calculateWind");
        StopCoroutine("updateWind");
    }

    public virtual void calculate_apparent_wind()
    {
        if (Simulation._boat == null)
            return;
        // Example: wind angle 30 and heading 90 give -60, wrapped to 300.
        _apparent_wind = (int)(_wind_angle - Simulation._boat.transform.rotation.eulerAngles.y);
        if (_apparent_wind < 0)
        {
            _apparent_wind += 360;
        }
    }

    public virtual void lerpWindAngle()
    {
        // Steps the angle one degree per call toward the current hour's forecast only when the
        // hour differs from currentHour; once it matches, the else branch records the hour and
        // stepping waits for the next hour change.
        if (currentHour != TimeOfDay._TimeOfDay_Hour && _wind_angle != TimeOfDay._weatherForecastAngle[TimeOfDay._TimeOfDay_Hour])
        {
            if (_wind_angle > TimeOfDay._weatherForecastAngle[TimeOfDay._TimeOfDay_Hour])
            {
                _wind_angle--;
            }

            if (_wind_angle < TimeOfDay._weatherForecastAngle[TimeOfDay._TimeOfDay_Hour])
            {
                _wind_angle++;
            }

            // Stepping follows the numbers, not the circle, so going from 350 to 10 passes down
            // through 180 rather than across 0.
            if (_wind_angle > 360)
            {
                _wind_angle = 1;
            }

            if (_wind_angle < 0)
            {
                _wind_angle = 359;
            }
        }
        else
        {
            currentHour = TimeOfDay._TimeOfDay_Hour;
        }
    }

    public virtual IEnumerator calculateWind(float waitTime)
    {
        yield return new WaitForSeconds(0.5f);
        currentHour = TimeOfDay._TimeOfDay_Hour;
        _wind_speed = TimeOfDay._weatherForecastSpeed[TimeOfDay._TimeOfDay_Hour];
        // Boost is 3% of speed, for example 20 gives 0.6; storm mode below fixes 40 and 0.1.
        _weather_boost = _wind_speed * 0.03f;
        _wind_angle = TimeOfDay._weatherForecastAngle[TimeOfDay._TimeOfDay_Hour];
        while (true)
        {
            yield return new WaitForSeconds(waitTime);
            lerpWindAngle();
            if (Simulation._mode_storm)
            {
                _wind_speed = 40;
                _weather_boost = 0.1f;
            }
            else
            {
                _wind_speed = TimeOfDay._weatherForecastSpeed[TimeOfDay._TimeOfDay_Hour];
                _weather_boost = _wind_speed * 0.03f;
            }
            // Bands are checked in order, so near the coast waves stay at 0.05 whatever the speed;
            // speed 18 elsewhere falls in the under-21 band, giving choppiness 1 and scale 0.4.
            if (Simulation._nearCoast)
            {
                Ocean.choppy_scale = 0;
                temp_new_scale = 0.05f;
            }
            else if (_wind_speed < 6)
            {
                Ocean.choppy_scale = 0;
                temp_new_scale = 0.05f;
            }
            else if (_wind_speed < 11)
            {
                Ocean.choppy_scale = 0f;
                temp_new_scale = 0.2f;
            }
            else if (_wind_speed < 16)
            {
                Ocean.choppy_scale = 0.5f;
                temp_new_scale = 0.3f;
            }
            else if (_wind_speed < 21)
            {
                Ocean.choppy_scale = 1f;
                temp_new_scale = 0.4f;
            }
            else if (_wind_speed < 26)
            {
                Ocean.choppy_scale = 2f;
                temp_new_scale = 0.5f;
            }
            else if (_wind_speed < 31)
            {
                Ocean.choppy_scale = 3f;
                temp_new_scale = 0.6f;
            }
            else if (_wind_speed <= 37)
            {
                Ocean.choppy_scale = 4f;
                temp_new_scale = 0.7f;
            }
            else
            {
                Ocean.choppy_scale = 5f;
                temp_new_scale = 0.85f;
            }
        }
    }
    public virtual void Main() { }
}
