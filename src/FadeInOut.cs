/*
 * Draws MaskTexture over the full screen on every GUI pass, tinted by alpha, while coroutines
 * animate alpha between 0 and 1 through FadeOnGUIAlpha. FadeOutImmediate and FadeOutStart set
 * alpha to 1, release unused assets, and then ramp it down. FadeOneSecond ramps in, holds for one
 * second, and ramps out.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FadeInOut : MonoBehaviour
{
	public	 Texture2D MaskTexture;
	public static int depth;
	public	 float	fadeTime	= 1.0f;
	public	 float	alpha		= 0.0f;

	public				bool	chk				= false;

	/* One-shot Fade In/Out */
	public	 IEnumerator FadeOneSecond()
	{
		alpha	= 1.0f;
		Resources.UnloadUnusedAssets();					// remove old unused textures
		yield return StartCoroutine_Auto(FadeOnGUIAlpha(fadeTime, Fade.In));
		yield return new WaitForSeconds(1.0f);
		yield return StartCoroutine_Auto(FadeOnGUIAlpha(fadeTime, Fade.Out));
	}

	public	 IEnumerator FadeOutImmediate()
	{
		alpha	= 1.0f;
		Resources.UnloadUnusedAssets();					// remove old unused textures
		yield return StartCoroutine_Auto(FadeOnGUIAlpha(fadeTime, Fade.Out));
	}
	
	public	 void OnGUI()
	{
		// A negative depth draws this mask above GUI elements with a higher depth.
		GUI.depth = -2;

		GUI.color = new Color(1, 1, 1, alpha);

		// Draw Texture Background
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), MaskTexture, ScaleMode.StretchToFill, true, 0);
	}

	public	 IEnumerator FadeOutStart() {	// fade out from head start
		alpha	= 1f;
		Resources.UnloadUnusedAssets();
		yield return StartCoroutine_Auto(FadeOnGUIAlpha(2.0f, Fade.Out));
	}


	/// <summary>
	/// Only covers the screen at full alpha; nothing here ramps it down.
	/// </summary>
	public	 void FadeInStart() {			// fade into head stat
		alpha	= 1.0f;
		Resources.UnloadUnusedAssets();
	}

	public	 IEnumerator FadeInSlowly() {	// override standard fadetime of 1 second
		Resources.UnloadUnusedAssets();
		yield return StartCoroutine_Auto(FadeOnGUIAlpha(1.5f, Fade.In));
	}


	/* Smoothing Factoring(GUI Alpha) */
	public	 IEnumerator FadeOnGUIAlpha(float timer, Fade fadeType) {
		float start	= (fadeType == Fade.In) ? 0.0f : 1.0f;
		float end	= (fadeType == Fade.In) ? 1.0f : 0.0f;
		float i 	= 0.0f;
		// For timer 2, step is 0.5 per second, so i reaches 1 after about two seconds of frames;
		// afterwards alpha is set exactly to end.
		float step 	= (1.0f) / timer;

		while (i < 1.0f) {
			i			+= step * Time.deltaTime;
			alpha		= Mathf.Lerp(start, end, i);
			yield return null;
		}
		alpha	= end;
	}
}
