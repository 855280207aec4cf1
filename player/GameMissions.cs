// The missions' objects in the game scene: the scripts on Mission0..3 with their inspector values, the
// photo safari's sea floor, the cruise ship with its dock, and the pirates' prefab ("Pirates/PirateAreaN").
// The mission area that TestAll teleports to (MissionArea1 at 1573, 660) lies west of the cruise ship.
using System;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>A prefab (an asset, outside the scene) with a box collider of the given size (none for zero).</summary>
	static GameObject Prefab(string name, Vector3 size, string tag = null)
	{
		bool saved = Engine.BuildingAssets;
		Engine.BuildingAssets = true;
		try
		{
			GameObject go = Obj(name, null, tag);
			if (size != Vector3.zero) Add<BoxCollider>(go).size = size;
			return go;
		}
		finally { Engine.BuildingAssets = saved; }
	}

	static void BuildMissions(Player player)
	{
		// mission 0, photo safari: sea animals (type 3, under water) over a sea floor 10 deep west of the area
		GameObject m0 = GameObject.FindWithTag("Mission0");
		Add<AudioSource>(m0).clip = Clip("shutter");
		Mission0 photo = Add<Mission0>(m0);
		photo.hudSkin = Skin(player);
		photo.itemsPrefab = new[] { Prefab("Whale", new Vector3(10f, 16f, 20f), "SpawnPrefab"), Prefab("Shark", new Vector3(10f, 16f, 20f), "SpawnPrefab") };
		photo.itemsType = new[] { 3, 3 };
		photo.MaskTexture = Tex("MaskTexture");
		photo.photo = Tex("photo");
		photo.successTex = Tex("successTex");
		photo.stampSound = Clip("stamp");
		photo.missionSuccessMusic = Clip("missionSuccess");
		GameObject probe = Obj("SpawnerCollider");
		Add<BoxCollider>(probe).isTrigger = true;
		Add<SpawnerCollider>(probe);
		photo.testCollider = probe.transform;
		GameObject floor = Obj("Terrain-Reef");
		floor.layer = LayerMask.NameToLayer("Terrain");
		floor.transform.position = new Vector3(1293f, -60f, 660f);
		Add<BoxCollider>(floor).size = new Vector3(440f, 100f, 60f);
		GameObject deep = Obj("Terrain-Deep");
		deep.layer = floor.layer;
		deep.transform.position = new Vector3(1573f, -70f, 660f);
		Add<BoxCollider>(deep).size = new Vector3(3000f, 100f, 3000f);

		// mission 1, cruise ship: the ship north of the area, its dock 30 ahead of the boat, the rope
		GameObject ship = GameObject.FindWithTag("CruiseShip");
		ship.transform.position = new Vector3(1573f, 0f, 760f);
		Add<AudioSource>(ship).clip = Clip("cruiseShip");
		CruisePath path = Add<CruisePath>(ship);
		path._lod_medium = Obj("LOD-Medium", ship.transform);
		path._lod_low = Obj("LOD-Low", ship.transform);
		path.propeller = Obj("Propeller", ship.transform, "CruisePropeller");
		path.wakeEmitter = Obj("CruiseWake", ship.transform);
		Add<ParticleEmitter>(path.wakeEmitter);
		GameObject dock = Obj("CruiseDock", ship.transform, "cruiseDock");
		dock.SetActive(false);
		dock.transform.position = new Vector3(1573f, 4f, 690f);
		Add<BoxCollider>(dock).size = new Vector3(10f, 10f, 4f);
		Add<MeshRenderer>(dock).material = new Material((Shader)null) { name = "Dock" };
		Add<CruiseDock>(dock);
		GameObject m1 = GameObject.FindWithTag("Mission1");
		Mission1 cruise = Add<Mission1>(m1);
		cruise.hudSkin = Skin(player);
		cruise.dockPrefab = new[] { dock };
		cruise.crosshair = Tex("crosshair");
		cruise.successTex = Tex("successTex");
		cruise.stampSound = Clip("stamp");
		cruise.throwSound = Clip("throw");
		cruise.shipHorn = Clip("shipHorn");
		cruise.splashSound = Clip("splash");
		cruise.missionSuccessMusic = Clip("missionSuccess");
		cruise._ropePrefab = Prefab("Rope", Vector3.one, "ropeLink");
		Add<Rope2>(cruise._ropePrefab);

		// mission 2, rescue: survivors, the lifering (afloat when not thrown), the sinking boat and its smoke
		GameObject m2 = GameObject.FindWithTag("Mission2");
		Mission2 rescue = Add<Mission2>(m2);
		rescue.hudSkin = Skin(player);
		rescue.survivorPrefab = new[] { Prefab("Survivor", new Vector3(1f, 2f, 1f)).transform };
		rescue.lifering = Prefab("Lifering", new Vector3(1f, 0.3f, 1f), "Lifering");
		Add<Rigidbody>(rescue.lifering).isKinematic = true;
		Add<Boyancy>(rescue.lifering);
		rescue.crosshair = Tex("crosshair");
		rescue.forceGuiTextures = Enumerable.Range(0, 4).Select(i => Tex("force" + i)).ToArray();
		rescue.successTex = Tex("successTex");
		rescue.stampSound = Clip("stamp");
		rescue.throwSound = Clip("throw");
		rescue.splashSound = Clip("splash");
		rescue.missionSuccessMusic = Clip("missionSuccess");
		rescue.sinkinBoat = Prefab("SinkingBoat", new Vector3(3f, 3f, 10f));
		Add<AudioSource>(rescue.sinkinBoat);
		Add<Rigidbody>(rescue.sinkinBoat);
		Add<BobbingBoat>(rescue.sinkinBoat);
		bool saved = Engine.BuildingAssets;
		Engine.BuildingAssets = true;
		Add<ParticleEmitter>(Obj("Fire", rescue.sinkinBoat.transform));
		rescue.smoke = Obj("Smoke");
		Engine.BuildingAssets = saved;

		// mission 3, storm: the zone round the mission area, the tornado whose core damages the boat
		GameObject m3 = GameObject.FindWithTag("Mission3");
		Add<BoxCollider>(m3).isTrigger = true;
		m3.GetComponent<BoxCollider>().size = new Vector3(100f, 400f, 100f);
		Mission3 storm = Add<Mission3>(m3);
		storm.spawnSizeArea = 20;
		storm.missionSuccessMusic = Clip("missionSuccess");
		storm.tornadoPrefab = Prefab("Tornado", new Vector3(30f, 100f, 30f), "Tornado");
		storm.tornadoPrefab.GetComponent<BoxCollider>().isTrigger = true;
		spotLight_RadarEffectOnly core = Add<spotLight_RadarEffectOnly>(storm.tornadoPrefab);
		core.break1sound = Clip("break1");
		core.break2sound = Clip("break2");

		// pirates: the zone on the boat where pirates alongside cost damage
		GameObject zone = Obj("SafeZone");
		zone.layer = LayerMask.NameToLayer("Ignore Raycast");
		Add<SphereCollider>(zone).isTrigger = true;
		zone.GetComponent<SphereCollider>().radius = 3f; // below the camera's line of sight over the boat
		SafeZone safe = Add<SafeZone>(zone);
		safe.break1sound = Clip("break1");
		safe.break2sound = Clip("break2");
		safe.laughsound = Clip("laugh");
		safe.fxPrefab = Prefab("PirateHitFx", Vector3.zero);
	}
}

public static partial class Prefabs
{
	/// <summary>A pirate area ("Pirates/PirateAreaN"): two pirate boats that steer for the player's boat from
	/// four spawn points round the zone (the zone's centre is the area's position in PIRATEAREAS).</summary>
	static GameObject BuildPirateArea(string name)
	{
		Vector3 centre = name == "PirateArea1" ? new Vector3(1100f, 0f, 280f) : new Vector3(2684f, 0f, 2003f);
		GameObject area = Scenes.Obj(name);
		PirateDetails details = Scenes.Add<PirateDetails>(area);
		details.maxAllowedDistance = 100f;
		details.spawnPoints = new Transform[4];
		for (int i = 0; i < 4; i++)
			(details.spawnPoints[i] = Child(area, "PirateSpawn" + i)).position = centre + Quaternion.Euler(0, 90 * i, 0) * new Vector3(0, 0, 120f);
		details.Actors = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject boat = details.Actors[i] = Scenes.Obj("PirateBoat" + i, area.transform);
			boat.layer = LayerMask.NameToLayer("PirateActor");
			Scenes.Add<BoxCollider>(boat).size = new Vector3(3, 3, 10);
			Scenes.Add<Rigidbody>(boat).isKinematic = true;
			Scenes.Add<SteeringAgentComponent>(boat).m_target = Simulation._boat.transform;
			Child(boat, "SpawnPoint").localPosition = new Vector3(0, 1f, 0);
		}
		details.pirateCharacter = Scenes.Obj("Pirate");
		Scenes.Add<AudioSource>(details.pirateCharacter).clip = Scenes.Clip("pirateGun");
		Scenes.Add<PirateGun>(details.pirateCharacter);
		return area;
	}
}
