/*
 * Streams one terrain zone in and out around the player's boat. When a Boat-tagged collider on the
 * MyBoat layer enters the trigger outside port or docking mode, LoadZone fetches levelName's asset
 * bundle and adds its scene. It then tweaks the terrain, sets lights from the hour, and links
 * neighbouring terrains. Leaving the trigger, or the Pause unload flag, runs UnloadZone.
 * Simulation._zonesLoading is shared by all zones, and lightmaps are set once it falls back to
 * zero.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class ZoneCheck : MonoBehaviour
{
	public int loadDistance = 2500;
	public string levelName;
	public string terrainLeftStr;
	public string terrainRightStr;
	public string terrainTopStr;
	public string terrainBottomStr;

	/// <summary>
	/// An entry starts a load only when both m_isLoaded and m_IsLoading are false, so a zone is not
	/// requested twice.
	/// </summary>
	private bool m_isLoaded;
	private bool m_IsLoading;
	private AssetBundle m_ZoneBundle;
	private GameObject m_Root;
	private Terrain m_Terrain;

	public virtual void OnEnable()
	{
		m_isLoaded = false;
		m_IsLoading = false;
	}

	public virtual void Update()
	{
		// The flags are cleared at once, before the coroutine's first yield, so a later frame does
		// not start a second unload.
		if (Pause._UnloadTerrains && m_isLoaded)
		{
			Debug.Log("@@" + Time.time + " OFF: " + levelName);
			StartCoroutine(UnloadZone());
			m_isLoaded = false;
			m_IsLoading = false;
		}
	}

	public virtual void OnTriggerEnter(Collider hit)
	{
		if (Simulation._mode_port || Simulation._mode_docking)
			return;

		if (hit.gameObject.tag == "Boat"
			&& hit.gameObject.layer == LayerMask.NameToLayer("MyBoat")
			&& !m_IsLoading
			&& !m_isLoaded)
		{
			StartCoroutine(LoadZone());
			Debug.Log("@@" + Time.time + " ON: " + levelName);
		}
	}

	public virtual void OnTriggerExit(Collider hit)
	{
		// Exits while the game is paused are ignored, so the zone stays loaded.
		if (Pause._IsGamePaused)
			return;

		if (Simulation._mode_port || Simulation._mode_docking)
			return;

		if (hit.gameObject.tag == "Boat"
			&& hit.gameObject.layer == LayerMask.NameToLayer("MyBoat")
			&& m_isLoaded)
		{
			Debug.Log("@@" + Time.time + " OFF: " + levelName);
			StartCoroutine(UnloadZone());
		}
	}

	public virtual IEnumerator LoadZone()
	{
		// This marks the zone as in flight. Each of the three endings below decrements the counter
		// again.
		Simulation._zonesLoading++;
		m_IsLoading = true;
		string fullUrl = Simulation.Functions_inst.GetBaseUrl() + levelName + ".assetbundle";
		// Version 1 is passed, so a cached copy of the bundle stored under that version is reused
		// instead of being downloaded again.
		WWW cachedDownload = WWW.LoadFromCacheOrDownload(fullUrl, 1);
		yield return cachedDownload;

		// Clearing the loading flag on error lets a later trigger entry retry the load.
		if (cachedDownload.error != null)
		{
			Debug.LogError(levelName + ":: " + cachedDownload.error);
			m_IsLoading = false;
			cachedDownload.Dispose();
			cachedDownload = null;
			Simulation._zonesLoading--;
			yield break;
		}

		// The bundle stays referenced so that UnloadZone can release its assets later.
		m_ZoneBundle = cachedDownload.assetBundle;
		cachedDownload.Dispose();
		cachedDownload = null;

		if (m_ZoneBundle == null)
		{
			Debug.LogError(levelName + ":: m_ZoneBundle = null");
			m_IsLoading = false;
			Simulation._zonesLoading--;
			yield break;
		}

		AsyncOperation async = Application.LoadLevelAdditiveAsync(levelName);
		yield return async;
		yield return 0;
		// The root is looked up by an absolute path equal to levelName, so the added scene needs a
		// top-level object with that name.
		m_Root = GameObject.Find("/" + levelName);
		m_Terrain = (Terrain)m_Root.GetComponentInChildren(typeof(Terrain));

		// The underwater terrain gets -1 in place of the game level when tweaked.
		if (m_Terrain != null)
			if (levelName == "Terrain_Underwater")
				Simulation.Performance_inst.StartCoroutine(Simulation.Performance_inst.TerrainTweaks(m_Terrain, -1));
			else
				Simulation.Performance_inst.StartCoroutine(Simulation.Performance_inst.TerrainTweaks(m_Terrain, StartGame._game_level));

		// Hours before 5 or after 18 switch LightsOn off, and hours 5 through 18 switch it on. For
		// example, hour 4 gives false and hour 18 gives true.
		if (TimeOfDay._TimeOfDay_Hour < 5 || TimeOfDay._TimeOfDay_Hour > 18)
			TimeOfDay.LightsOn = false;
		else
			TimeOfDay.LightsOn = true;

		// hookup terrain neighbors
		HookUpNeighbors();
		m_isLoaded = true;
		m_IsLoading = false;
		Simulation._zonesLoading--;

		// Lightmaps are set only when the last of the zones loading at the same time finishes.
		if (Simulation._zonesLoading == 0)
			Simulation.TimeOfDay_inst.SetLightMapsAtLoad();
	}

	public virtual IEnumerator UnloadZone()
	{
		// The coroutine waits one frame before destroying the root and another before unloading
		// the bundle.
		yield return 0;

		if ((bool)m_Root)
			Destroy(m_Root);
		else
			Debug.LogError(levelName + ":: Root for zone has already been unloaded:");

		m_Terrain = null;
		m_Root = null;

		yield return 0;

		// Unload(true) also destroys objects created from the bundle, not just the bundle data.
		m_ZoneBundle.Unload(true); // unload all assets
		m_ZoneBundle = null;
		m_isLoaded = false;
	}

	/// <summary>
	/// Each named neighbour terrain is looked up by absolute path, and empty names or names with no
	/// object are skipped. The neighbours are linked only if at least one was found, and they are
	/// passed in left, top, right, bottom order.
	/// </summary>
	public virtual void HookUpNeighbors()
	{
		Terrain terrainL = null;
		Terrain terrainR = null;
		Terrain terrainT = null;
		Terrain terrainB = null;
		GameObject GO;

		if (terrainLeftStr != string.Empty)
		{
			GO = GameObject.Find("/" + terrainLeftStr);
			if (GO != null)
				terrainL = (Terrain)GO.GetComponent(typeof(Terrain));
		}

		if (terrainRightStr != string.Empty)
		{
			GO = GameObject.Find("/" + terrainRightStr);
			if (GO != null)
				terrainR = (Terrain)GO.GetComponent(typeof(Terrain));
		}

		if (terrainTopStr != string.Empty)
		{
			GO = GameObject.Find("/" + terrainTopStr);
			if (GO != null)
				terrainT = (Terrain)GO.GetComponent(typeof(Terrain));
		}

		if (terrainBottomStr != string.Empty)
		{
			GO = GameObject.Find("/" + terrainBottomStr);
			if (GO != null)
				terrainB = (Terrain)GO.GetComponent(typeof(Terrain));
		}

		if (terrainL != null || terrainR != null || terrainT != null || terrainB != null)
			m_Terrain.SetNeighbors(terrainL, terrainT, terrainR, terrainB);
	}

	public virtual string GetTerrainName(string suffix)
	{
		// The suffix is prefixed with Terrain_; for example, Left gives Terrain_Left.
		return "Terrain_" + suffix;
	}
}
