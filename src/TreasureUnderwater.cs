/*
 * When enabled, shows only the spawn point for the current story index, stores its x and z as the
 * dive target and turns the water on. Music starts only after the player's first input.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class TreasureUnderwater : MonoBehaviour
{
	public Transform[] treasureSpawns;
	public GameObject water;
	public virtual void OnEnable()
	{
		int i = 0;
		int count = treasureSpawns.Length;
		while (i < count)
		{
			treasureSpawns[i].gameObject.active = false;
			i++;
		}
		// _treasureStoriesIndex must be a valid index into treasureSpawns.
		treasureSpawns[Simulation._treasureStoriesIndex].gameObject.active = true;
		treasureSpawns[Simulation._treasureStoriesIndex].gameObject.renderer.enabled = true;
		Simulation._targetTreasure = new Vector2(treasureSpawns[Simulation._treasureStoriesIndex].position.x, treasureSpawns[Simulation._treasureStoriesIndex].position.z);
		water.SetActiveRecursively(true);
		StartCoroutine_Auto(PlayMusic());
	}

	public virtual IEnumerator PlayMusic()
	{
		// Checked once per frame until either movement axis is nonzero or the left mouse button is
		// held.
		while (Input.GetAxis("Vertical") == 0f && (Input.GetAxis("Horizontal") == 0f && !Input.GetMouseButton(0)))
		{
			yield return null;
		}
		GetComponent<AudioSource>().Play();
	}
}
