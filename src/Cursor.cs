/*
 * Draws a software mouse cursor and hides it when the mouse stays still. Update samples the mouse
 * position every chkRate seconds. If the position has not changed since the last sample, the
 * cursor is hidden. OnGUI shows it again as soon as the mouse leaves that spot.
 */
using System;
using UnityEngine;

[Serializable]
public class Cursor : MonoBehaviour
{
	[NonSerialized]
	public static Texture2D cursorImage;

	public Texture2D cursorImagePoint;

	public Texture2D cursorImageDrag;

	public float chkRate;

	public bool hideCursor;

	private Vector3 tmpMousePosition;

	private Vector3 newMousePosition;

	private float nextCheck;

	public Cursor()
	{
		chkRate = 2f;
	}

	public virtual void OnEnable()
	{
		// The system cursor is hidden, and OnGUI draws the cursorImage texture in its place.
		Screen.showCursor = false;
		tmpMousePosition = Input.mousePosition;
		nextCheck = 0f;
		hideCursor = false;
		cursorImage = cursorImagePoint;
	}

	public virtual void OnGUI()
	{
		if (newMousePosition != Input.mousePosition)
		{
			hideCursor = false;
		}
		if (hideCursor)
		{
			return;
		}
		if (Simulation._mode_photo)
		{
			return;
		}
		if (Simulation._mode_preview)
		{
			return;
		}
		GUI.depth = -2;
		// Input y counts up from the bottom of the screen and GUI y counts down from the top,
		// which is why y is flipped here.
		GUI.DrawTexture(new Rect(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 32f, 32f), cursorImage);
	}

	public virtual void Update()
	{
		if (!(UnityEngine.Time.time <= nextCheck))
		{
			nextCheck = UnityEngine.Time.time + chkRate;
			if (tmpMousePosition != Input.mousePosition)
			{
				tmpMousePosition = Input.mousePosition;
				return;
			}
			newMousePosition = Input.mousePosition;
			hideCursor = true;
		}
	}

	public virtual void Main()
	{
	}
}
