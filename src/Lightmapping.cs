/*
 * Swaps scene lightmaps by time of day and by the zone nearest the boat. Start records the
 * lightmap count and starts a loop that runs every waitTime seconds. Each pass sets the spawner
 * layers by port mode. At night, when the hour is before 5 or after 18, it finds the spawner
 * nearest the boat and loads the lightmaps for that spawner's ZoneCheck level name. By day it
 * clears all lightmaps and resets old_terrain_name, so the next night always reloads.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Lightmapping : MonoBehaviour
{
	public Transform[] spawners;

	private Transform pos;

	private bool disabled;

	public string old_terrain_name;

	public string terrain_name;

	/// <summary>
	/// Lightmap count at start; SetLightMaps always builds this many entries.
	/// </summary>
	private int lightmap_count;

	public virtual void Start()
	{
		old_terrain_name = string.Empty;
		lightmap_count = LightmapSettings.lightmaps.Length;
		disabled = false;
		StartCoroutine("checkLightMaps", 2.1f);
	}

	public virtual IEnumerator checkLightMaps(float waitTime)
	{
		while (true)
		{
			yield return new WaitForSeconds(waitTime);
			if (Simulation._mode_port)
			{
				disableSpawners();
			}
			else
			{
				enableSpawners();
			}
			if (TimeOfDay._TimeOfDay_Hour < 5 || TimeOfDay._TimeOfDay_Hour > 18)
			{
				float dist1 = Vector3.Distance(Simulation._boat.transform.position, spawners[0].position);
				pos = spawners[0];
				for (int i = 1; i < spawners.Length; i++)
				{
					// Yields one frame per spawner, which spreads the scan over frames, so the
					// boat may move while the scan runs.
					yield return null;
					float dist2 = Vector3.Distance(Simulation._boat.transform.position, spawners[i].position);
					// Only a strictly nearer spawner replaces the current one; a tie keeps the
					// earlier spawner.
					if (!(dist2 >= dist1))
					{
						dist1 = dist2;
						pos = spawners[i];
					}
				}

				// This local variable shadows the public terrain_name field, and the field is not
				// set here.
				string terrain_name = pos.gameObject.GetComponent<ZoneCheck>().levelName;
				print("terrain_name=" + terrain_name);
				// The maps are only reloaded when the nearest zone changes or the night begins, so
				// staying in one zone costs nothing.
				if (old_terrain_name == terrain_name)
				{
					continue;
				}
				old_terrain_name = terrain_name;
				SetLightMaps(terrain_name);
			}
			else
			{
				LightmapSettings.lightmaps = new LightmapData[] {};
				old_terrain_name = string.Empty;
			}
		}
	}

	public virtual void SetLightMaps(string pathString)
	{
		// Loads as many lightmaps as the scene had at start, even after the day has cleared them.
		LightmapData[] lightmap_value = new LightmapData[lightmap_count];
		LightmapData lightmap_data = null;
		for (int i = 0; i < lightmap_value.Length; i++)
		{
			print("Lightmaps/" + pathString + "/LightmapFar-" + i);
			print("Lightmaps/" + pathString + "/LightmapNear-" + i);
			lightmap_data = new LightmapData();
			// A missing resource leaves a null texture in that slot.
			lightmap_data.lightmapFar = Resources.Load("Lightmaps/" + pathString + "/LightmapFar-" + i, typeof(Texture2D)) as Texture2D;
			lightmap_data.lightmapNear = Resources.Load("Lightmaps/" + pathString + "/LightmapNear-" + i, typeof(Texture2D)) as Texture2D;
			lightmap_value[i] = lightmap_data;
		}
		LightmapSettings.lightmaps = lightmap_value;
		LightmapSettings.lightmapsMode = LightmapsMode.Dual;
	}

	public virtual void disableSpawners()
	{
		if (disabled)
		{
			return;
		}
		// The loop starts at 1, so spawners[0] keeps its layer; layer 2 is the built-in Ignore
		// Raycast layer. The disabled flag makes repeated calls do nothing.
		for (int i = 1; i < spawners.Length; i++)
		{
			spawners[i].gameObject.layer = 2;
		}
		disabled = true;
	}

	public virtual void enableSpawners()
	{
		if (!disabled)
		{
			return;
		}
		for (int i = 1; i < spawners.Length; i++)
		{
			spawners[i].gameObject.layer = LayerMask.NameToLayer("Kavos");
		}
		disabled = false;
	}

	public virtual void Main()
	{
	}
}
