/*
 * Drives the front and back sail morph animations from one-shot bool flags. Start caches the
 * SailsMorpher component of the FrontSail and BackSail objects as plain objects, so Update reaches
 * them through late-bound Boo runtime calls. Another script raises a flag. On the next Update the
 * loop length is set on both sails, the named clip starts on each, and the flag is cleared so the
 * animation starts only once.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ControlSails : MonoBehaviour
{
	/// <summary>
	/// These are held as object, not as a typed reference, so property sets and method calls are
	/// resolved by name at run time.
	/// </summary>
	private object frontSail;

	private object backSail;

	public bool sail1sails;

	public bool sail2SailsDown;

	public bool sail3Irons;

	public bool sail4SailsUp;

	public bool sail5;

	// Use this for initialization
	public virtual void Start()
	{
		// Clears any flags set in the Inspector so that no animation fires on the first frame.
		sail1sails = false;
		sail2SailsDown = false;
		sail3Irons = false;
		sail4SailsUp = false;
		sail5 = false;
		GameObject sailObject = GameObject.Find("FrontSail");
		frontSail = sailObject.GetComponent("SailsMorpher");
		sailObject = GameObject.Find("BackSail");
		backSail = sailObject.GetComponent("SailsMorpher");
	}

	// Update is called once per frame
	public virtual void Update()
	{
		// Every raised flag is handled in turn within the same frame, so two flags raised together
		// both start their clips in one Update.
		if (sail1sails)
		{
			// Each branch sets the loop length before calling Animate, so the clip plays with that
			// length.
			RuntimeServices.SetProperty(frontSail, "m_OneLoopLength", 3);
			RuntimeServices.SetProperty(backSail, "m_OneLoopLength", 3);
			UnityRuntimeServices.Invoke(frontSail, "Animate", new object[1] { "Sails" }, typeof(MonoBehaviour));
			UnityRuntimeServices.Invoke(backSail, "Animate", new object[1] { "Sails" }, typeof(MonoBehaviour));
			sail1sails = false;
		}
		if (sail2SailsDown)
		{
			RuntimeServices.SetProperty(frontSail, "m_OneLoopLength", 8);
			RuntimeServices.SetProperty(backSail, "m_OneLoopLength", 8);
			UnityRuntimeServices.Invoke(frontSail, "Animate", new object[1] { "SailsDown" }, typeof(MonoBehaviour));
			UnityRuntimeServices.Invoke(backSail, "Animate", new object[1] { "SailsDown" }, typeof(MonoBehaviour));
			sail2SailsDown = false;
		}
		// Only the in-irons case gives the two sails different clips and loop lengths: 5 on the
		// front and 3 on the back.
		if (sail3Irons)
		{
			RuntimeServices.SetProperty(frontSail, "m_OneLoopLength", 5);
			RuntimeServices.SetProperty(backSail, "m_OneLoopLength", 3);
			UnityRuntimeServices.Invoke(frontSail, "Animate", new object[1] { "InIronsF" }, typeof(MonoBehaviour));
			UnityRuntimeServices.Invoke(backSail, "Animate", new object[1] { "InIronsB" }, typeof(MonoBehaviour));
			sail3Irons = false;
		}
		if (sail4SailsUp)
		{
			RuntimeServices.SetProperty(frontSail, "m_OneLoopLength", 8);
			RuntimeServices.SetProperty(backSail, "m_OneLoopLength", 8);
			UnityRuntimeServices.Invoke(frontSail, "Animate", new object[1] { "SailsUp" }, typeof(MonoBehaviour));
			UnityRuntimeServices.Invoke(backSail, "Animate", new object[1] { "SailsUp" }, typeof(MonoBehaviour));
			sail4SailsUp = false;
		}
	}

	public virtual void Main()
	{
	}
}
