/*
 * Pans this object while the left mouse button is dragged. Once the button has been up for
 * timeToPause seconds, it eases back to originPos.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MapDrag : MonoBehaviour
{
	public float dragSpeed;

	public float damping;

	public float dampingReset;

	public float timeToPause;

	private Vector3 dragOrigin;

	private Vector3 originPos;

	private Transform tr;

	private Transform parent_tr;

	private float timeleft;

	private Vector2 limits;

	public MapDrag()
	{
		// The negative speed moves the view opposite to the drag.
		dragSpeed = -10;
		damping = 1.5f;
		dampingReset = 0.3f;
		timeToPause = 1.5f;
	}

	public virtual void Start()
	{
		originPos = new Vector3(0, 56, -1.5f);
		tr = transform;
		parent_tr = transform.parent;
	}

	public virtual void Update()
	{
		if (BID_Other.mapFocus)
		{
			return;
		}
		if (Input.GetMouseButtonDown(0))
		{
			dragOrigin = Input.mousePosition;
			return;
		}
		if (!Input.GetMouseButton(0))
		{
			timeleft -= Time.deltaTime;
			if (!(timeleft >= 0))
			{
				// Moves a fraction of the remaining distance each frame, so the return slows as it
				// nears originPos.
				tr.localPosition = Vector3.Lerp(tr.localPosition, originPos, Time.deltaTime * dampingReset);
			}
			return;
		}
		limits.x = parent_tr.position.x + tr.localPosition.x;
		limits.y = parent_tr.position.z + tr.localPosition.z;
		// Dragging stops once x leaves -1400..-1000 or z leaves -780..-380; after that only the
		// reset moves the view back inside.
		if (limits.x < -1400 || !(limits.x <= -1000) || limits.y < -780 || !(limits.y <= -380))
		{
			return;
		}
		timeleft = timeToPause;
		// The offset is measured from the press point, so holding the button still keeps moving
		// the view. For example, a viewport x of 0.1 gives a move of -1 scaled by deltaTime times
		// 1.5.
		Vector3 pos = Camera.main.ScreenToViewportPoint(Input.mousePosition - dragOrigin);
		Vector3 move = new Vector3(pos.x * dragSpeed, 0, pos.y * dragSpeed);
		tr.Translate(move * Time.deltaTime * damping, Space.Self);
	}

	public virtual void Main()
	{
	}
}
