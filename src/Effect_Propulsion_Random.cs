/*
 * Spins the propeller child every frame and, every two seconds, turns on the FlythoughController
 * and sound once the boat is within visibleDistance; nothing here turns them off again.
 */
using UnityEngine;

[System.Serializable]
public class Effect_Propulsion_Random : MonoBehaviour {
	public GameObject propeller;
	
	private FlythoughController flyController;
	public float visibleDistance = 250.0f;
	private int step;
	private float timeleft;

	public void OnEnable()
	{
		flyController = GetComponent(typeof(FlythoughController)) as FlythoughController;
		flyController.enabled = false;
		
		audio.Stop();
	}
		
	public void Update()
	{
		timeleft -= Time.deltaTime;
		
		if (timeleft <= 0.0) 
		{
			// Reset the time left to 2 seconds
			timeleft = 2.0f;
			
			var dist = Vector3.Distance (transform.position, Simulation._boat.transform.position);
			if(dist < visibleDistance)
			{
				flyController.enabled = true;
				if (!audio.isPlaying)
					audio.Play();
			}
		}
		
		// Step goes 200, 400, 600, then 800 resets it to 0, so the propeller cycles through four
		// fixed angles.
		step += 200;
		if(step > 600)
		step = 0;
		
		propeller.transform.localRotation = Quaternion.Euler(step, 0, 0);
	}
}
