/*
 * Each frame, hit-tests the mouse against this object's GUILayer and logs the name of any GUI
 * element under the cursor.
 */
using System;
using UnityEngine;

[Serializable]
public class TestOnMouseOver : MonoBehaviour
{
	private GUILayer guiLayer;

	public virtual void Start()
	{
		this.guiLayer = (GUILayer)this.GetComponent(typeof(GUILayer));
	}

	public virtual void Update()
	{
		if (this.guiLayer.HitTest(Input.mousePosition) != null)
		{
			Debug.Log(this.guiLayer.HitTest(Input.mousePosition).name);
		}
	}

	public virtual void Main()
	{
	}
}
