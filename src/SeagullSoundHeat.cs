/*
 * Counts a shared static heat value down toward zero by frame time.
 */
using UnityEngine;

public class SeagullSoundHeat : MonoBehaviour {
	public static float heat;
	public void Update () {
		if(heat>0)
		heat -= Time.deltaTime;
	}
}
