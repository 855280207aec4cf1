/*
 * Draws a heads-up message panel that slides down from above the screen, on a virtual 1600 by 1200
 * layout scaled to the real screen. The static _labelOn selects what is drawn: 0 the backdrop
 * only, 1 a text message, 2 a clickable property offer. Show_Immediate and Show_ImmediateDock show
 * a message only when the panel is idle and hide it after a delay. Show_Immediate_Property takes
 * the panel over and counts down from 9.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PopUp : MonoBehaviour
{
	public Texture2D messageBackdrop;

	public Texture2D PropertyImage;

	public AudioClip popupClip;

	[NonSerialized]
	public static int _labelOn;

	public GUISkin hudSkin;

	private string thisMessage;

	private string secs;

	private float messagePos;

	private int nativeVerticalResolution;

	private int nativeHorizontalResolution;

	public PopUp()
	{
		nativeVerticalResolution = 1200;
		nativeHorizontalResolution = 1600;
	}

	public virtual void Start()
	{
		_labelOn = 0;
		// At -177 the 204-high backdrop leaves only its lowest 27 units on screen.
		messagePos = -177f;
	}

	public virtual void OnGUI()
	{
		if (Simulation._mode_menu)
		{
			return;
		}
		if (Pause._IsGamePaused)
		{
			return;
		}
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width * 1f / nativeHorizontalResolution, Screen.height * 1f / nativeVerticalResolution, 1f));
		GUI.skin = hudSkin;
		switch (_labelOn)
		{
		case 0:
			GUI.DrawTexture(new Rect(0f, messagePos, 995f, 204f), messageBackdrop, ScaleMode.ScaleToFit, alphaBlend: true);
			break;
		case 1:
			GUI.DrawTexture(new Rect(0f, messagePos, 995f, 204f), messageBackdrop, ScaleMode.ScaleToFit, alphaBlend: true);
			GUI.Label(new Rect(640f, messagePos + 10f, 320f, 150f), thisMessage, "PopUp");
			break;
		case 2:
			// The button is drawn before the backdrop and label, so they appear over it; clicking
			// it opens the property sale.
			if (GUI.Button(new Rect(640f, messagePos + 10f, 360f, 166f), string.Empty, "propertyButton"))
			{
				Simulation.Properties_inst.showPropertyOnSale();
				// Ends the offer's countdown, so it neither rewrites nor hides a message shown later.
				StopAllCoroutines();
				StartCoroutine(HideHover());
				_labelOn = 0;
			}
			GUI.DrawTexture(new Rect(0f, messagePos, 995f, 204f), messageBackdrop, ScaleMode.ScaleToFit, alphaBlend: true);
			GUI.Label(new Rect(770f, messagePos + 20f, 220f, 150f), thisMessage, "PopUp");
			break;
		}
	}

	public virtual IEnumerator ShowHover()
	{
		float t = 0f;
		AudioSource.PlayClipAtPoint(popupClip, Vector3.zero);
		while (t <= 1f)
		{
			// t passes 1 after half a second, about 31 frames at 60 frames per second. Each Lerp
			// starts from the current position, so the slide eases in toward 33.
			t += Time.deltaTime / 0.5f;
			messagePos = Mathf.Lerp(messagePos, 33f, t);
			yield return null;
		}
	}

	public virtual IEnumerator HideHover()
	{
		float t = 0f;
		while (t <= 1f)
		{
			t += Time.deltaTime / 0.5f;
			messagePos = Mathf.Lerp(messagePos, -177f, t);
			yield return null;
		}
	}

	public virtual IEnumerator Show_Immediate(string message)
	{
	if (_labelOn != 0)
		{
			yield break;
		}
		thisMessage = message;
		_labelOn = 1;
		StartCoroutine(ShowHover());
		yield return new WaitForSeconds(10.5f);
		// A property offer that took the panel over hides it itself.
		if (thisMessage == message)
		{
			StartCoroutine(HideHover());
			_labelOn = 0;
		}
	}

	public virtual IEnumerator Show_Immediate_Property(string message)
	{
		string secs = "9";
		// message must hold a {0} placeholder for the seconds left; the count runs from 9 to 1
		// over ten seconds.
		thisMessage = string.Format(message, secs);
		_labelOn = 2;
		StartCoroutine(ShowHover());
		yield return new WaitForSeconds(2f);
		secs = "8";
		thisMessage = string.Format(message, secs);
		yield return new WaitForSeconds(1f);
		secs = "7";
		thisMessage = string.Format(message, secs);
		yield return new WaitForSeconds(1f);
		secs = "6";
		thisMessage = string.Format(message, secs);
		yield return new WaitForSeconds(1f);
		secs = "5";
		thisMessage = string.Format(message, secs);
		yield return new WaitForSeconds(1f);
		secs = "4";
		thisMessage = string.Format(message, secs);
		yield return new WaitForSeconds(1f);
		secs = "3";
		thisMessage = string.Format(message, secs);
		yield return new WaitForSeconds(1f);
		secs = "2";
		thisMessage = string.Format(message, secs);
		yield return new WaitForSeconds(1f);
		secs = "1";
		thisMessage = string.Format(message, secs);
		yield return new WaitForSeconds(1f);
		StartCoroutine(HideHover());
		_labelOn = 0;
	}

	public virtual IEnumerator Show_ImmediateDock(string message)
	{
		if (_labelOn != 0)
		{
			yield break;
		}
		thisMessage = message;
		_labelOn = 1;
		StartCoroutine(ShowHover());
		// A dock message is held 4.5 seconds longer than one from Show_Immediate.
		yield return new WaitForSeconds(15f);
		if (thisMessage == message)
		{
			StartCoroutine(HideHover());
			_labelOn = 0;
		}
	}

	public virtual void Main()
	{
	}
}
