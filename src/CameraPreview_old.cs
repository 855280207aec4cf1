/*
 * Holds coroutines that each switch on this normally disabled camera for a timed shot and switch
 * it off at the end. The cruise-ship and sinking-boat shots start from the main camera's pose.
 * They take over the MainCamera tag, glide and turn toward a goal for 8 or 7 seconds, and then
 * hand the tag back. The sinking-boat shot also moves the audio listener to this camera. The
 * pirate shot is a small inset view that follows a target.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CameraPreview_old : MonoBehaviour
{
	public virtual void Start()
	{
		// The camera starts disabled, and each show coroutine turns it on only for the length of
		// its shot.
		GetComponent<Camera>().enabled = false;
	}
	
	public virtual IEnumerator showCruiseShip(int item, GameObject targetPos)
	{
		// Starting at the main camera's pose means the view does not jump when this camera takes
		// over.
		transform.position = Simulation._camera.transform.position;
		transform.rotation = Simulation._camera.transform.rotation;
		
		GetComponent<Camera>().enabled = true;
		
		// Swapping the tag makes Camera.main resolve to this camera for the whole shot. The tag is
		// handed back after the loop.
		Simulation._camera.tag = "Untagged";
		GetComponent<Camera>().tag = "MainCamera";
		
		Vector3 wantedPosition;
		
		// The offset is in the target's local space: an item below 3 places the camera 30 units to
		// the target's left, and any other item 30 units to its right, both 2 units up.
		if (item < 3) //on the left side
			wantedPosition = targetPos.transform.TransformPoint(-30, 2, 0);
		else
			wantedPosition = targetPos.transform.TransformPoint(30, 2, 0);
		
		float timeleft = 8f;
		while (timeleft > 0)
		{
			Quaternion wantedRotation = Quaternion.LookRotation(targetPos.transform.position - transform.position, Vector3.up);
			// Using Time.deltaTime as the factor moves the camera about a frame-time share of the
			// remaining gap each frame, about 1.7% at 60 fps. The camera therefore eases in and
			// need not reach the goal within 8 seconds.
			transform.rotation = Quaternion.Slerp(transform.rotation, wantedRotation, Time.deltaTime);
			transform.position = Vector3.Slerp(transform.position, wantedPosition, Time.deltaTime);

			timeleft -= Time.deltaTime;
			yield return null;
		}
		
		Simulation._camera.tag = "MainCamera";
		GetComponent<Camera>().tag = "Untagged";
		GetComponent<Camera>().enabled = false;
	}
	
	public virtual IEnumerator showPirate(GameObject targetPos)
	{
		// A picture-in-picture view: a square 35% of the screen in the upper left, following the
		// target each frame for 10 seconds. It leaves the MainCamera tag alone. Its field of view
		// is set to 60 afterwards, and its rect back to the full screen.
		GetComponent<Camera>().rect = new Rect(0.005f, 0.59f, 0.35f, 0.35f);
		
		transform.position = targetPos.transform.TransformPoint(-0.1f, 1.4f, -0.6f);
		
		GetComponent<Camera>().enabled = true;
		GetComponent<Camera>().fieldOfView = 100;
		float timeleft = 10f;
		while (timeleft > 0)
		{
			transform.position = targetPos.transform.TransformPoint(-0.1f, 1.4f, -0.6f);
			// The camera aims 1.3 units above the target's origin, not at the origin itself.
			Vector3 pos2 = targetPos.transform.position; 
			pos2.y = pos2.y + 1.3f;
			transform.LookAt(pos2);
			timeleft -= Time.deltaTime;
			yield return null;
		}
		
		GetComponent<Camera>().fieldOfView = 60;
		GetComponent<Camera>().rect = new Rect(0, 0, 1, 1);
		GetComponent<Camera>().enabled = false;
	}

	public virtual IEnumerator showSinkinBoat(Vector3 targetPos, Vector3 targetView)
	{
		transform.position = Simulation._camera.transform.position;
		transform.rotation = Simulation._camera.transform.rotation;
		
		GetComponent<Camera>().enabled = true;
		Simulation._camera.tag = "Untagged";
		
		GetComponent<Camera>().tag = "MainCamera";
		// The audio listener switches along with the tag, so sound comes from this camera during
		// the shot. Both are restored in reverse order after the 7 seconds.
		GetComponent<Camera>().GetComponent<AudioListener>().enabled = true;
		Simulation._camera.GetComponent<AudioListener>().enabled = false;
						
		float timeleft = 7f;
		while (timeleft > 0)
		{
			Quaternion wantedRotation = Quaternion.LookRotation(targetView - transform.position, Vector3.up);
			
			transform.rotation = Quaternion.Slerp(transform.rotation, wantedRotation, Time.deltaTime);
			transform.position = Vector3.Slerp(transform.position, targetPos, Time.deltaTime);
				
			timeleft -= Time.deltaTime;
			yield return null;
		}
		GetComponent<Camera>().GetComponent<AudioListener>().enabled = false;
		Simulation._camera.GetComponent<AudioListener>().enabled = true;
		Simulation._camera.tag = "MainCamera";
		GetComponent<Camera>().tag = "Untagged";
		GetComponent<Camera>().enabled = false;
	}
}
