/*
 * Fades the screen to a texture or colour, loads a level, then fades back. Either static entry
 * point builds a "Fade" object that carries this component and a GUITexture, then starts DoFade on
 * it. DoFade keeps the object through the load, raises alpha from 0 to 1 over fadeLength seconds,
 * loads the level and lowers alpha back to 0. At the end it destroys the object and, on the colour
 * path only, the texture it created.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class LevelLoadFade : MonoBehaviour
{
	public static void FadeAndLoadLevel(string level, Texture2D fadeTexture, float fadeLength)
	{
		// A null texture falls back to a plain white fade.
		if (fadeTexture == null)
		{
			FadeAndLoadLevel(level, Color.white, fadeLength);
			return;
		}
		GameObject fader = new GameObject("Fade");
		fader.AddComponent(typeof(LevelLoadFade));
		fader.AddComponent(typeof(GUITexture));
		// The point (0.5, 0.5) is the centre of the viewport; the large z draws it in front of GUI
		// elements with a lower z.
		fader.transform.position = new Vector3(0.5f, 0.5f, 1000);
		fader.guiTexture.texture = fadeTexture;
		fader.GetComponent<LevelLoadFade>().StartCoroutine(fader.GetComponent<LevelLoadFade>().DoFade(level, fadeLength, false));
	}

	public static void FadeAndLoadLevel(string level, Color color, float fadeLength)
	{
		// A 1x1 texture of the colour stretched over the screen; passing true lets DoFade free it
		// when done.
		Texture2D fadeTexture = new Texture2D(1, 1);
		fadeTexture.SetPixel(0, 0, color);
		fadeTexture.Apply();
		GameObject fader = new GameObject("Fade");
		fader.AddComponent(typeof(LevelLoadFade));
		fader.AddComponent(typeof(GUITexture));
		fader.transform.position = new Vector3(0.5f, 0.5f, 1000);
		fader.guiTexture.texture = fadeTexture;
		DontDestroyOnLoad(fadeTexture);
		fader.GetComponent<LevelLoadFade>().StartCoroutine(fader.GetComponent<LevelLoadFade>().DoFade(level, fadeLength, true));
	}

	public virtual System.Collections.IEnumerator DoFade(string level, float fadeLength, bool destroyTexture)
	{
		// Without this, LoadLevel would destroy the fader and the fade-out would never run.
		DontDestroyOnLoad(gameObject);
		Color startColor = guiTexture.color;
		startColor.a = 0;
		guiTexture.color = startColor;
		float time = 0;
		while (time < fadeLength)
		{
			time += Time.deltaTime;
			// InverseLerp clamps to 0..1, so with fadeLength 2 and time 0.5 alpha is 0.25; a
			// fadeLength of 0 skips the loop.
			float fadeInAlpha = Mathf.InverseLerp(0, fadeLength, time);
			Color fadeInColor = guiTexture.color;
			fadeInColor.a = fadeInAlpha;
			guiTexture.color = fadeInColor;
			yield return null;
		}
		Color fullColor = guiTexture.color;
		fullColor.a = 1;
		guiTexture.color = fullColor;
		// Waits one frame so the fully opaque cover is drawn before the level loads.
		yield return null;
		Application.LoadLevel(level);
		time = 0;
		while (time < fadeLength)
		{
			time += Time.deltaTime;
			// The bounds are reversed, so with fadeLength 2 and time 0.5 alpha is 0.75.
			float fadeOutAlpha = Mathf.InverseLerp(fadeLength, 0, time);
			Color fadeOutColor = guiTexture.color;
			fadeOutColor.a = fadeOutAlpha;
			guiTexture.color = fadeOutColor;
			yield return null;
		}
		Color endColor = guiTexture.color;
		endColor.a = 0;
		guiTexture.color = endColor;
		yield return null;
		Destroy(gameObject);
		if (destroyTexture)
		{
			Destroy(guiTexture.texture);
		}
	}

	public virtual void Main()
	{
	}

	public LevelLoadFade() : base()
	{
	}
}
