using UnityEngine;

/// <summary>
/// Grows an object with its distance from the camera in port mode, never below its authored scale.
/// </summary>
[System.Serializable]
/// <summary>
/// Scale to camera distance.
/// </summary>
public class ScaleToCameraDistance : MonoBehaviour{
	/// <summary>
	/// The scale factor.
	/// </summary>
	public float scaleFactor = 0.05f; 
	/// <summary>
	/// The tr.
	/// </summary>
	private Transform tr;
	/// <summary>
	/// The cam_tr.
	/// </summary>
	private Transform cam_tr;
	/// <summary>
	/// The default scale of the object.
	/// </summary>
	private Vector3 startingScale;
	/// <summary>
	/// The new scale.
	/// </summary>
	private Vector3 newScale;
	/// <summary>
	/// The cur distance.
	/// </summary>
	private float curDistance;
	/// <summary>
	/// The frame interval.
	/// </summary>
	private int frameInterval;
	/// <summary>
	/// Start this instance.
	/// </summary>
	public void Start(){
		tr = transform;
		cam_tr = Simulation._camera.transform;
		startingScale = tr.localScale;
		// A random 3 to 8 frame interval spreads the distance checks of many objects across
		// different frames.
		frameInterval = Random.Range(3, 9);
	}
	/// <summary>
	/// Update this instance.
	/// </summary>
	public void Update(){
		if(!Simulation._mode_port)
			return;

		if(Time.frameCount % frameInterval == 0){
			curDistance = Vector3.Distance(cam_tr.position, tr.position);
			newScale = startingScale * curDistance * scaleFactor;
			// Max per axis keeps nearby objects at their original size; at distance 40 with factor
			// 0.05 the scale doubles.
			tr.localScale = Vector3.Max(newScale, startingScale);
		}
	}
}
