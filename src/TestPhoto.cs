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
		// Scales GUI from a 1600x1200 design space to the screen, e.g. at 800x600 both axes scale
		// by 0.5.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3((float)Screen.width / this.nativeHorizontalResolution, (float)Screen.height / this.nativeVerticalResolution, 1f));
		GUI.DrawTexture(new Rect(0f, 0f, this.nativeHorizontalResolution, this.nativeVerticalResolution), this.photo);
	}

	public virtual void takeShot()
	{
		RaycastHit raycastHit = default(RaycastHit);
		MonoBehaviour.print("Shoot");
		if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out raycastHit, 800f) && raycastHit.transform.tag == "MissionItem")
		{
			// Offset between the hit point and the object's pivot; smaller means a more centred
			// shot.
			float num = Vector3.Distance(raycastHit.point, raycastHit.transform.position);
			// Tolerance grows with the collider's face area, e.g. bounds of 13 by 2 give 2.
			float num2 = raycastHit.collider.bounds.size.x * raycastHit.collider.bounds.size.y / 13f;
			int num3;
			if (num > 0.4f && num < num2)
			{
				// A centred shot earns 50 plus 0.075 per unit of range, e.g. 400 units adds 30.
				num3 = 50 + Mathf.CeilToInt(raycastHit.distance * 0.075f);
			}
			else
			{
				// Off-centre shots scale range by 1.5 over the offset; the result is then clamped
				// to 0 to 100.
				num3 = Mathf.CeilToInt(raycastHit.distance * (1.5f / num));
			}
			num3 = Mathf.Clamp(num3, 0, 100);
			Debug.Log(raycastHit.collider.bounds.size.x + "  " + raycastHit.collider.bounds.size.y);
			Debug.Log(string.Concat(new object[]
			{
				"@@ HIT: ",
				raycastHit.transform.name,
				"  ",
				raycastHit.transform.tag,
				"...accuracy:",
				num,
				" dist:",
				raycastHit.distance,
				" shotPercent:",
				num3,
				" bounds:",
				num2
			}));
		}
	}

	public virtual void Main()
	{
	}
}
