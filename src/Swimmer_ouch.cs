/*
 * Plays an ouch sound on collision through a temporary object, so that only one such sound exists
 * at a time.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Swimmer_ouch : MonoBehaviour {
	
	public AudioClip ouchSound;
	public float pitchIntensity;
	
	public void OnCollisionEnter( Collision collision){
		StartCoroutine(PlayAudioClip(ouchSound, transform.position, 1f));
	}
	
	
	//Play a sound similar to the unity AudioSource.PlayClipAtPoint.
	public IEnumerator PlayAudioClip(AudioClip clip, Vector3 position, float volume){
		
		
		// While an object named "Ouch audio" exists, new collisions play nothing.
		GameObject tmp = GameObject.Find("Ouch audio");
		if(tmp != null)yield break;
		else{
		
			GameObject go = new GameObject("Ouch audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			
			source.clip = clip;
			source.volume = volume;
			source.pitch = pitchIntensity;
			source.Play();
			
			// The object lives 6 seconds plus the clip length, which sets how long further ouches
			// are blocked.
			yield return new WaitForSeconds(6f);
			Destroy(go, clip.length);
		
		}
	}
}
