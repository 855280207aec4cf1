/*
 * Plays scripted camera flights toward a target, each as a coroutine that runs for a fixed number
 * of seconds or until Simulation._mode_preview is cleared. Every frame the camera turns toward a
 * look point and moves a Time.deltaTime-sized fraction of the remaining way to a goal position, so
 * it eases in and may not arrive exactly. When a flight ends, the camera in
 * Simulation._cameraIndex is reselected, or camera 3 when that index is -1, and preview mode is
 * cleared with the inner camera's depth set back to -1.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CameraPreview : MonoBehaviour
{
	
	public IEnumerator showCruiseShip(int item, GameObject targetPos) 	
	{
		Vector3 wantedPosition;
		// Items below 3 are viewed from 30 units to the target's local left, others from 30 units
		// to its right, both 2 units up; the goal is fixed once before the loop.
		if(item<3)
		   wantedPosition = targetPos.transform.TransformPoint(-30, 2,0);
		else
		   wantedPosition = targetPos.transform.TransformPoint(30, 2,0);
		   
		var timeleft=7.0f;
		while(timeleft > 0)
		{			
			if(!Simulation._mode_preview) 
				break;
				
			Quaternion wantedRotation = Quaternion.LookRotation (targetPos.transform.position - transform.position, Vector3.up);
	 		transform.rotation=Quaternion.Slerp(transform.rotation,wantedRotation,Time.deltaTime);							
	 		transform.position = Vector3.Slerp(transform.position,wantedPosition,Time.deltaTime);
	 		
	 		timeleft-=Time.deltaTime;
	 		
			yield return null;
		}
		
		// SelectCamera writes Simulation._cameraIndex as well, so after this the index names the
		// camera just chosen.
		if(!Simulation._cameraIndex.Equals(null) && Simulation._cameraIndex!=-1) 
			Cameras.SelectCamera(Simulation._cameraIndex);
		else
			Cameras.SelectCamera(3);
		
		Simulation._mode_preview=false;
		Simulation._camera_inner.depth=-1;

	}
	
	public IEnumerator showPirate(GameObject targetPos) 	
	{
		var timeleft=8.0f;
		while(timeleft > 0)
		{			
			if(!Simulation._mode_preview) 
				break;
			
			// The goal is recomputed each frame from the target's current transform, 1.8 up and 10
			// ahead along its local forward axis, so the camera keeps pace if the target moves.
			var pos2 = targetPos.transform.position;
			var wantedPosition = targetPos.transform.TransformPoint(-0.1f, 1.8f,10);
			Quaternion wantedRotation = Quaternion.LookRotation (pos2 - transform.position, Vector3.up);
	 		transform.rotation=Quaternion.Slerp(transform.rotation,wantedRotation,Time.deltaTime);							
	 		// Lerp with a 0.8 factor closes the gap more slowly than the Slerp used by the other
	 		// flights.
	 		transform.position = Vector3.Lerp(transform.position,wantedPosition,Time.deltaTime*0.8f);
	 		
	 		timeleft-=Time.deltaTime;
	 		
			yield return null;
		}
		
		if(!Simulation._cameraIndex.Equals(null)  && Simulation._cameraIndex!=-1) 
			Cameras.SelectCamera(Simulation._cameraIndex);
		else
			Cameras.SelectCamera(3);
		
		Simulation._mode_preview=false;
		Simulation._camera_inner.depth=-1;

	}
	
	public IEnumerator showSinkinBoat(Vector3 targetPos, Vector3 targetView) 	
	{
		var timeleft=7.0f;
		while(timeleft > 0)
		{			
			if(!Simulation._mode_preview) 
				break;
				
			Quaternion wantedRotation = Quaternion.LookRotation (targetView - transform.position, Vector3.up);
	 		transform.rotation=Quaternion.Slerp(transform.rotation,wantedRotation,Time.deltaTime);							
	 		transform.position = Vector3.Slerp(transform.position,targetPos,Time.deltaTime);
	 		
	 		timeleft-=Time.deltaTime;
	 		
			yield return null;
		}
		
		if(!Simulation._cameraIndex.Equals(null)  && Simulation._cameraIndex!=-1) 
			Cameras.SelectCamera(Simulation._cameraIndex);
		else
			Cameras.SelectCamera(3);
		
		Simulation._mode_preview=false;
		Simulation._camera_inner.depth=-1;

	}
	
	public IEnumerator showTornado(Vector3 targetPos, GameObject targetViewObj) 	
	{
		var timeleft=7.0f;
		while(timeleft > 0)
		{			
			if(!Simulation._mode_preview) 
				break;
				
			// The look point is read from the object each frame, so it follows a moving object
			// while the goal position stays fixed.
			Quaternion wantedRotation = Quaternion.LookRotation (targetViewObj.transform.position - transform.position, Vector3.up);
	 		transform.rotation=Quaternion.Slerp(transform.rotation,wantedRotation,Time.deltaTime);							
	 		transform.position = Vector3.Slerp(transform.position,targetPos,Time.deltaTime);
	 		
	 		timeleft-=Time.deltaTime;
	 		
			yield return null;
		}
		
		if(!Simulation._cameraIndex.Equals(null)  && Simulation._cameraIndex!=-1) 
			Cameras.SelectCamera(Simulation._cameraIndex);
		else
			Cameras.SelectCamera(3);
		
		Simulation._mode_preview=false;
		Simulation._camera_inner.depth=-1;

	}
	
}
