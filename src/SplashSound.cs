/*
 * Fades its audio in from silence, raising the volume by 0.1 per second.
 */
using UnityEngine;

[System.Serializable]
public class SplashSound : MonoBehaviour {

	public SplashSound() {}
	public virtual void Start() {
		audio.volume = 0;
	}

	public virtual void Update()
	{
	    audio.volume = audio.volume + (0.1f * Time.deltaTime);
	}
	
	}
