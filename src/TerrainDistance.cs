/*
 * Coarsens a child terrain's detail with camera distance. After a 0.1 s delay, a coroutine caches
 * the terrain, a point 1000 units along x and z from its origin, and the starting error. It then
 * updates the error every timeForNextCheck seconds until the component is disabled.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TerrainDistance : MonoBehaviour {
	
	public float timeForNextCheck;
	float terrain_pixelError;
	Terrain m_Terrain;
	Vector3 m_Terrain_pos;
	
	public TerrainDistance() {
	
		timeForNextCheck = 4.0f;
		
	}
	
	void OnEnable () {
	
		
		StartCoroutine("checkDistance", timeForNextCheck);
	}

	void OnDisable () {
	
		StopAllCoroutines();
	}


	IEnumerator checkDistance(float waittime) {
		yield return new WaitForSeconds(0.1f);
		m_Terrain = (Terrain)GetComponentInChildren(typeof(Terrain));
		m_Terrain_pos = new Vector3(m_Terrain.transform.position.x+1000, 0, m_Terrain.transform.position.z+1000);
		//Terrain
		terrain_pixelError = m_Terrain.heightmapPixelError;
	
		
	while (true){	
		//DISTANCE TO THE CAMERA WHEN TO RECHANGE WHICH TERRAIN
		float dist = (Vector3.Distance(Simulation._camera.transform.position, m_Terrain_pos));
		// With a base of 5 and a distance of 1500, the error is 5+40=45. Beyond 1800 it clamps to
		// 80, and below 1300 it returns to the base.
		m_Terrain.heightmapPixelError = terrain_pixelError+(((dist-1300)/5));
		if (m_Terrain.heightmapPixelError > 80){
			m_Terrain.heightmapPixelError = 80;
		}
		if (m_Terrain.heightmapPixelError < terrain_pixelError){
			m_Terrain.heightmapPixelError = terrain_pixelError;
		}
		yield return new WaitForSeconds(waittime);
	}
	}
			
}
