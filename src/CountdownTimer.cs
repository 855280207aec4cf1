/*
 * Runs the mission countdown that is shared through Simulation._player_time_remaining and
 * publishes it as mm:ss text. startTimer turns the remaining seconds into a fixed deadline on
 * level time and starts countDown, which rewrites the remaining time on every tick. Stopping the
 * timer writes -999 as a marker, so the loop ends without a failure. Reaching zero calls
 * TimeExpired.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class CountdownTimer : MonoBehaviour
{
	public int startSeconds;

	public int countDownSeconds;

	[NonSerialized]
	public static string _Timer_text;

	public AudioClip missionFailedMusic;

	public virtual void startTimer()
	{
		// This is a deadline in level seconds; for example, 40 s into the level with 120 s
		// remaining gives 160.
		countDownSeconds = (int)(UnityEngine.Time.timeSinceLevelLoad + Simulation._player_time_remaining);
		StartCoroutine("countDown", 0.1f);
	}

	public virtual void stopTimer()
	{
		Simulation._player_time_remaining = -999;
		StopAllCoroutines();
		_Timer_text = string.Empty;
	}

	public virtual void OnDisable()
	{
		Simulation._player_time_remaining = -999;
		StopAllCoroutines();
		_Timer_text = string.Empty;
	}

	public virtual IEnumerator countDown(float waitTime)
	{
		while (Simulation._player_time_remaining > 0)
		{
			yield return new UnityEngine.WaitForSeconds(waitTime);
			if (!Pause._IsGamePaused)
			{
				// The value is worked out again from the deadline instead of being decremented, so
				// it follows the elapsed level time.
				Simulation._player_time_remaining = (int)(countDownSeconds - UnityEngine.Time.timeSinceLevelLoad);
				int remaining = Mathf.CeilToInt(Simulation._player_time_remaining);
				// Example: 125 seconds remaining shows as 02:05.
				int seconds = remaining % 60;
				int minutes = remaining / 60;
				_Timer_text = string.Format("{0:00}:{1:00}", minutes, seconds);
			}
		}
		if (Simulation._player_time_remaining < 1)
		{
			// -999 means the timer was stopped on purpose, so only a real timeout fails the
			// mission.
			if (Simulation._player_time_remaining != -999)
			{
				TimeExpired(StartGame.c_str11);
			}
		}
	}

	public virtual void TimeExpired(string str)
	{
		stopTimer();
		// Int Range leaves out its upper bound, so the reputation loss is between -18 and -10.
		int points = UnityEngine.Random.Range(-18, -9);
		Simulation.Functions_inst.StartCoroutine_Auto(Simulation.Functions_inst.playerReputation(points));
		if (str != string.Empty)
		{
			Simulation.PopUp_inst.StartCoroutine_Auto(Simulation.PopUp_inst.Show_Immediate(str));
		}
		Simulation._destination_port = -1;
		Simulation.Functions_inst.setControls();
		Simulation.Functions_inst.updateCompletedJourneys(false);
		Cameras.SelectCamera(3);
		Simulation._camera.rigidbody.detectCollisions = true;
		Simulation.Functions_inst.PlayAudioClip(missionFailedMusic, Vector3.zero, 0.2f);
		Simulation.Functions_inst.Message_Help("c", StartGame.str_tutorial_C);
	}

	public virtual void Main()
	{
	}
}
