/*
 * Draws the photo texture over the whole screen. On right mouse release, it scores a shot at a
 * MissionItem hit by a ray from the main camera and only logs the result.
 */
using System;
using UnityEngine;

[Serializable]
public class TestPhoto : MonoBehaviour
{
	public Texture2D photo;

	private float nativeVerticalResolution;

	private float nativeHorizontalResolution;

	public TestPhoto()
	{
		this.nativeVerticalResolution = 1200f;
		this.nativeHorizontalResolution = 1600f;
	}

	public virtual void Update()
	{
		if (Input.GetMouseButtonUp(1))
		{
			this.takeShot();
		}
	}

	public virtual void OnGUI()
	{
		// GUI.matrix scales a 1600 by 1200 layout to the screen: at 800 by 600 the scale is 0.5 on
		// both axes, so the full-size rect fills the screen.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3((float)Screen.width / this.nativeHorizontalResolution, (float)Screen.height / this.nativeVerticalResolution, 1f));
		GUI.DrawTexture(new Rect(0f, 0f, this.nativeHorizontalResolution, this.nativeVerticalResolution), this.photo);
	}

	public virtual void takeShot()
	{
		RaycastHit raycastHit = default(RaycastHit);
		MonoBehaviour.print("Shoot");
		if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out raycastHit, 800f) && raycastHit.transform.tag == "MissionItem")
		{
			float offset = Vector3.Distance(raycastHit.point, raycastHit.transform.position);
			float tolerance = raycastHit.collider.bounds.size.x * raycastHit.collider.bounds.size.y / 13f;
			int shotPercent;
			// offset is the hit point's distance from the object's pivot. Offset 1 inside
			// tolerance 2 at distance 100 gives 50 + ceil(7.5) = 58, while offset 0.2 falls to the
			// else branch with ceil(750), clamped to 100.
			if (offset > 0.4f && offset < tolerance)
			{
				shotPercent = 50 + Mathf.CeilToInt(raycastHit.distance * 0.075f);
			}
			else
			{
				shotPercent = Mathf.CeilToInt(raycastHit.distance * (1.5f / offset));
			}
			shotPercent = Mathf.Clamp(shotPercent, 0, 100);
			Debug.Log(raycastHit.collider.bounds.size.x + "  " + raycastHit.collider.bounds.size.y);
			Debug.Log(string.Concat(new object[]
			{
				"@@ HIT: ",
				raycastHit.transform.name,
				"  ",
				raycastHit.transform.tag,
				"...accuracy:",
				offset,
				" dist:",
				raycastHit.distance,
				" shotPercent:",
				shotPercent,
				" bounds:",
				tolerance
			}));
		}
	}

	public virtual void Main()
	{
	}
}
