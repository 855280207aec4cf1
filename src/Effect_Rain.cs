/*
 * Plays the water particle burst at random gaps of 10 to 15 seconds while enabled, since integer
 * Random.Range excludes 16; disabling stops the loop.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Effect_Rain : MonoBehaviour {
	
	public ParticleSystem waterParticle;

	public void OnEnable() 
	{
		StartCoroutine("WaterBlow", 2.0f);
	}

	public IEnumerator WaterBlow()
	{
	    while (true) 
		{
	   		yield return new WaitForSeconds(Random.Range(10, 16));
	   		waterParticle.Play();
	 	}
	}
	
	public void OnDisable() 
	{ 
		StopAllCoroutines();
	}
}
