/*
 * Every 300th frame, destroys this object and decrements RandomFish.fishCount if it is more than
 * 130 units from the simulation camera.
 */
using UnityEngine;

[System.Serializable]
public class FishMedusa : MonoBehaviour
{
	 private		Transform cameraPos;
	 private		Transform xform;
	 private		float visibleDistance	= 130f;
	 private		float dist;	
	
	public	 void Start()
	{
		cameraPos	= Simulation._camera.transform;
		if (cameraPos == null)
			Debug.Log("FishMedusa: Camera not found");
		xform		= transform;
	}

	public	 void Update()
	{
		if (Time.frameCount % 300 == 0)
		{
			dist	= Vector3.Distance(xform.position, cameraPos.position);
			if (dist > visibleDistance)
			{
				RandomFish.fishCount--;
				Destroy(gameObject);
			}
		}
	}
}
