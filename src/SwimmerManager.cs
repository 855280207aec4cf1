/*
 * Cycles a swimmer through three looping animations at random intervals and replays its
 * AudioSource every 12 to 15 seconds. OnDisable stops both loops.
 */
using UnityEngine;
using System.Collections;


/*
* Class for Swimmers in the game (not shark)
*/

[System.Serializable]
public class SwimmerManager : MonoBehaviour {
	
	public void OnEnable() {
		audio.Stop();
		animation.wrapMode = WrapMode.Loop;
		animation.Play("swimsfree");
		StartCoroutine("ChangeAnimations",0.0f);
		
		StartCoroutine("Yell", 13f);
	}
	
	public IEnumerator ChangeAnimations(float waitime) {
		for (;;) {
			// The int Random.Range excludes the maximum, so each wait here is 5 to 11 whole
			// seconds.
			yield return new WaitForSeconds(UnityEngine.Random.Range(5,12));
			animation.CrossFade("swimhelp");
			
			yield return new WaitForSeconds(UnityEngine.Random.Range(5,15));
			animation.CrossFade("swims");
			
			yield return new WaitForSeconds(UnityEngine.Random.Range(5,12));
			animation.CrossFade("swimsfree");
		}
		
	}
	
	public IEnumerator Yell(float waitime) {
		for(;;){
			yield return new WaitForSeconds(UnityEngine.Random.Range(12,16));
			audio.Play();
		}
	}
	
	public void OnDisable() {
		StopAllCoroutines();
	}
}
