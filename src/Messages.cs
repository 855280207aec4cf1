/*
 * Keeps a queue of on-screen messages, each with its own countdown, and draws them as a stack that
 * slides in and fades. AddMessage appends a text with messageTime seconds left and restarts the
 * scroll timer; Update counts the timers down and drops expired entries from the front; OnGUI
 * draws what remains. On enable a coroutine sends either normal or tutorial help texts through
 * Simulation.Functions_inst.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Messages : MonoBehaviour {
	// Properties
	private List<string> messages = new List<string>();
	/// <summary>
	/// Parallel to messages: the same index holds that message's seconds left.
	/// </summary>
	private List<float> times = new List<float>();
	private List<int> heights = new List<int>();
	/// <summary>
	/// Restarts at scrollTime on each new message and counts down to 0 to drive the slide.
	/// </summary>
	private float lastTime;
		
	public float messageTime = 11.0f;
	public float scrollTime = 0.8f;
	
	public Texture2D iconTexture;
	public GUISkin hudSkin;
	
	public float ratio_x;
	public float ratio_y;
	private float nativeVerticalResolution = 1200.0f;
	private float nativeHorizontalResolution = 1600.0f;
	
	public bool _tut_phase_1;
	public bool _tut_phase_2;
	public bool _tut_phase_3;
	public bool _tut_phase_4;

	public void OnEnable()
	{
		ratio_x = Screen.width / nativeHorizontalResolution;
		ratio_y = Screen.height / nativeVerticalResolution;
		
		Debug.Log("@@ " + "_player_tutorial_level= " + Simulation._player_tutorial_level);
		
		if(Simulation._tutorial_mode == false)
		{
			// The 5.0 reaches the coroutine as waitTime, the gap between help messages.
			StartCoroutine("MainController", 5.0f);
		}
		else
		{
			StartCoroutine("TutorialController", 5.0f);
		}
	}
	
	public void OnDisable()
	{
		StopAllCoroutines();
	}
	
	public IEnumerator MainController(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		Simulation.Functions_inst.Message_Help("1", StartGame.str_tutorial_1);
		
		yield return new WaitForSeconds(waitTime);
		Simulation.Functions_inst.Message_Help("5", StartGame.str_tutorial_5);
		
		yield return new WaitForSeconds(waitTime);
		Simulation.Functions_inst.Message_Help("2", StartGame.str_tutorial_2);
	}	

	public IEnumerator TutorialController(float waitTime)
	{
		_tut_phase_1 = true;
		_tut_phase_2 = true;
		_tut_phase_3 = true;
		_tut_phase_4 = true;
		
		Simulation.Functions_inst.Message_Help_Always(StartGame.str_tutorial_tut1);
		
		yield return new WaitForSeconds(waitTime);
		Simulation.Functions_inst.Message_Help_Always(StartGame.str_tutorial_tut2);
		
		yield return new WaitForSeconds(waitTime);
		Simulation.Functions_inst.Message_Help_Always(StartGame.str_tutorial_5);
		
		yield return new WaitForSeconds(waitTime);
		Simulation.Functions_inst.Message_Help_Always(StartGame.str_tutorial_tut6);
	}
	
	public void AddMessage(string t)
	{
		messages.Add(t);
		times.Add(messageTime);
		lastTime = scrollTime;
	}
	
	public void Update()
	{
		if (messages.Count == 0) return;

		var dt = Time.deltaTime;

		for (int i = 0; i < times.Count; i++)
			times[i] -= dt;

		// While messageTime is unchanged, messages expire in the order they were added, so
		// checking only the front is enough.
		while (times.Count > 0 && times[0] < 0)
		{
			times.RemoveAt(0);
			messages.RemoveAt(0);
		}

		lastTime -= dt;
		if (lastTime < 0) lastTime = 0;
	}

	public void OnGUI()
	{
		if(Pause._IsGamePaused)
			return;
		
		int n = messages.Count;
		if (n == 0) return;
		
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(ratio_x, ratio_y, 1)); 
			
		GUI.skin = hudSkin;
		
		int textHeight = 70;
		// With n = 2 just after an add, lastTime equals scrollTime and baseY is 140 - 70 = 70,
		// rising to 140 as lastTime reaches 0. The oldest message sits at baseY and each later one
		// 70 units higher.
		var baseY = n * textHeight - lastTime / scrollTime * textHeight;
		var position1 = new Rect(10, baseY, 472, 50);
		var position2 = new Rect(0, baseY - 5, 510, 50);
		
		for (int i = 0; i < n; i++)
		{
			string msg = messages[i];
			var remaining = times[i];
			var visibility = remaining / messageTime;
			
			// Alpha rises over the first tenth of a message's life and falls over the last fifth;
			// with messageTime 11, 1.1 seconds left gives visibility 0.1 and alpha 0.5.
			if (visibility < 0.2f)
			{
				var alpha = visibility / 0.2f;
				var col1 = GUI.color;
				col1.a = alpha;
				GUI.color = col1;
			}
			else
				if (visibility > 0.9f)
				{
					var alpha2 = 1.0f - (visibility - 0.9f) / 0.1f;
					var col2 = GUI.color;
					col2.a = alpha2;
					GUI.color = col2;
				}
				else
				{
					var col3 = GUI.color;
					col3.a = 1.0f;
					GUI.color = col3;
				}
			GUI.DrawTexture(position2, iconTexture, ScaleMode.ScaleToFit, true);
			position2.y -= textHeight;

			GUI.Label(position1, msg,"fntMessage");
			position1.y -= textHeight;

		}
	}
}
