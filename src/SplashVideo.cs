/*
 * Stretches the GUITexture over the screen and plays its movie. It then waits for playback to end
 * or for a click or key to stop it, unloads unused assets and fades to black into levelToLoad.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SplashVideo : MonoBehaviour {

	public string levelToLoad;
	private MovieTexture mt;

	public SplashVideo() {}
	public virtual void Start()
	{
		GetComponent<GUITexture>().pixelInset = new Rect (0, 0, Screen.width, Screen.height);
		mt = (MovieTexture) GetComponent<GUITexture>().texture;
		mt.Play();
		StartCoroutine_Auto(CheckEnd());
	}
	
	public virtual IEnumerator CheckEnd()
	{
		while (mt.isPlaying)
		{
			if(Input.GetMouseButton(0)){
				Debug.Log("@@ Intro video interrupted.");
				mt.Stop();
			}
			if(Input.anyKey){
				Debug.Log("@@ Intro video interrupted.");
				mt.Stop();
			}
			// Waiting one frame per pass means input is checked once each frame.
			yield return null;
		}
		
		Debug.Log("@@ Intro video ended..");
		Resources.UnloadUnusedAssets();
		LevelLoadFade.FadeAndLoadLevel(levelToLoad,Color.black,0.8f);
	}

}
