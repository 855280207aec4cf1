// The world around the boat in the game scene: a streamed zone round the first port (its bundle and scene),
// an NPC boat path by the shipyard, the port's walkers, the fish and gull spawners, and the NPC boats
// (Resources "NPCBoats/NAME"). The places are placeholders near the new career's start and its nearest yard.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	public const string ZoneScene = "Terrain_Port25";

	/// <summary>A trigger box at a world position.</summary>
	static GameObject TriggerBox(string name, Vector3 position, float size, Transform parent = null)
	{
		GameObject go = Obj(name, parent);
		go.transform.position = position;
		BoxCollider box = Add<BoxCollider>(go);
		box.isTrigger = true;
		box.size = new Vector3(size, 50f, size);
		return go;
	}

	static GameObject Point(string name, Transform parent, Vector3 position)
	{
		GameObject go = Obj(name, parent);
		go.transform.position = position;
		return go;
	}

	static void BuildWorld(Player player)
	{
		ZoneCheck zone = Add<ZoneCheck>(TriggerBox("Zone-Port25", new Vector3(-533f, 0f, 1552f), 150f));
		zone.levelName = ZoneScene;
		zone.terrainLeftStr = zone.terrainRightStr = zone.terrainTopStr = zone.terrainBottomStr = string.Empty;

		// an NPC boat's path by the shipyard: the path object moves, so its waypoints stand apart
		GameObject path = Obj("NPCPath1");
		path.transform.position = new Vector3(-690f, 0f, 1420f);
		SphereCollider sphere = Add<SphereCollider>(path);
		sphere.isTrigger = true;
		sphere.radius = 60f;
		NPCPath npcPath = Add<NPCPath>(path);
		npcPath.speed = 8f;
		npcPath.waypointRadius = 5f;
		Transform points = Obj("NPCPath1-Waypoints").transform;
		npcPath.waypoints = new[] { new Vector3(-690, 0, 1420), new Vector3(-620, 0, 1420), new Vector3(-620, 0, 1340), new Vector3(-690, 0, 1340) }
			.Select((p, i) => Point("WP" + i, points, p).transform).ToArray();

		// the port's walkers: four NPCs stand on the quay; the controller places two at its spawn points
		GameObject walkers = Obj("Port25-Walkers");
		GameObject[] npcs = new GameObject[4];
		for (int i = 0; i < npcs.Length; i++)
		{
			npcs[i] = Point("Walker" + i, walkers.transform, new Vector3(-560f + 4f * i, 2f, 1580f));
			Anim(npcs[i], "Walk1", "Stand1", "Dance1");
			NPCAnimation anim = Add<NPCAnimation>(npcs[i]);
			anim.npcman = npcs[i];
			anim.possibleAnims = new[] { npcs[i].animation["Stand1"].clip, npcs[i].animation["Dance1"].clip };
		}
		GameObject port = TriggerBox("Port25-NPCs", new Vector3(-533f, 0f, 1552f), 100f);
		NPCController controller = Add<NPCController>(port);
		controller.NPCs = npcs;
		controller.NPCParents = Enumerable.Range(0, 2).Select(i => Obj("NPCParent" + i, port.transform)).ToArray();
		foreach (GameObject parent in controller.NPCParents) Add<SteeringAgentComponent>(parent);
		controller.spawnPoints = Enumerable.Range(0, 4).Select(i => Point("NPCSpawn" + i, port.transform, new Vector3(-520f + 10f * i, 2f, 1530f)).transform).ToArray();
		GameObject manager = Obj("PathManager", port.transform);
		controller.pathManager = Add<PathManagerComponent>(manager);
		controller.myTerrainComponent = Add<PathTerrainComponent>(manager);

		// the fish and the gulls that come up ahead of the boat
		bool saved = Engine.BuildingAssets;
		Engine.BuildingAssets = true;
		Transform[] fish, gulls;
		try
		{
			// a dolphin comes up only over deep ground; a jellyfish (FishMedusa on its root) goes when far from the camera
			Transform medusa = Obj("Medusa1").transform;
			Add<MeshRenderer>(Obj("Medusa", medusa));
			Add<FishMedusa>(medusa.gameObject);
			fish = new[] { Prefabs.Wanderer<FishPath>("Fish1", "Fish"), Prefabs.Wanderer<FishPath>("Fish2", "Fish"), medusa, Prefabs.Wanderer<FishPath>("Dolphin", "Dolphin") };
			gulls = new[] { Prefabs.Wanderer<SeagullPath>("Seagulls1", "Seagull") };
		}
		finally { Engine.BuildingAssets = saved; }
		Add<RandomFish>(Obj("FishSpawner")).fishPrefab = fish;
		Add<Seagulls>(Obj("GullSpawner")).seagullPrefab = gulls;

		// the NPC path is switched off in port and its trigger while docking; the night lightmaps follow the nearest zone
		GameObject spawners = Obj("Spawners");
		Add<SpawnersCheck>(spawners).spawners = new[] { path.transform };
		Add<SpawnersAreaCheck>(spawners).spawners = new[] { path.transform };
		Add<Lightmapping>(spawners).spawners = new[] { zone.transform };

		// the shipyard by the port, lit at night
		PortServiceAreaSensor yard = Add<PortServiceAreaSensor>(TriggerBox("Yard25-Sensor", new Vector3(-533f, 0f, 1552f), 120f));
		yard.PortLights = Obj("Yard25-Lights", yard.transform);
		Add<Light>(Obj("Lamp", yard.PortLights.transform));
		yard.PortGlasses = Obj("Yard25-Glasses", yard.transform).transform;
		Add<MeshRenderer>(Obj("Glass", yard.PortGlasses));
		yard.Day_Material = new Material((Shader)null) { name = "GlassDay" };
		yard.Night_Material = new Material((Shader)null) { name = "GlassNight" };
	}

	/// <summary>The zone's scene, loaded additively by ZoneCheck: its root, named as the level, with the terrain.</summary>
	static void BuildZone(string name)
	{
		GameObject root = Obj(name);
		root.transform.position = new Vector3(-600f, -30f, 1480f);
		Add<Terrain>(Obj(name + "-Terrain", root.transform));
		Add<TerrainDistance>(root);

		// swimmers off the beach, a bridge that opens for the boat, a moored boat afloat, a vessel that starts near it, the port's labels
		GameObject swimmer = Point("Swimmer", root.transform, new Vector3(-560f, 0f, 1500f));
		Anim(swimmer, "swimsfree", "swimhelp", "swims");
		Add<AudioSource>(swimmer).clip = Clip("yell");
		Add<Rigidbody>(swimmer).useGravity = false;
		Add<CapsuleCollider>(swimmer);
		Add<SwimmerManager>(swimmer);
		Add<Swimmer_ouch>(swimmer).ouchSound = Clip("ouch");
		Add<Swim_Collide>(swimmer);
		GameObject bridge = TriggerBox("Bridge", new Vector3(-540f, 0f, 1600f), 40f, root.transform);
		AnimatedBridge leaves = Add<AnimatedBridge>(bridge);
		leaves.bridgeLeft = Obj("BridgeLeft", bridge.transform).transform;
		leaves.bridgeRight = Obj("BridgeRight", bridge.transform).transform;
		GameObject moored = Point("Fishingboat", root.transform, new Vector3(-470f, 0f, 1540f));
		Add<Rigidbody>(moored).drag = 1f;
		Add<BoyantNPC>(moored);
		GameObject vessel = Point("Hovercraft", root.transform, new Vector3(-450f, 0f, 1600f));
		Add<AudioSource>(vessel).clip = Clip("hover");
		Add<FlythoughController>(vessel);
		Add<Effect_Propulsion_Random>(vessel).propeller = Obj("Propeller", vessel.transform);
		Add<SplashSound>(Sound("Surf", root.transform).gameObject);
		GameObject label = Point("PortLabel", root.transform, new Vector3(-533f, 20f, 1560f));
		Add<SelfRotateLabel>(label);
		Add<SelfPingPongLabel>(label);
		Add<ScaleToCameraDistance>(label);
	}
}

public static partial class Prefabs
{
	static void RegisterWorld()
	{
		s_Bundles[Scenes.ZoneScene] = (player, name) => BundleOf(name, Scenes.Obj(name));
		s_Resources["NPCBoats/"] = (player, path) => BuildNPCBoat(path.Substring(9));
		s_Resources["Lightmaps/" + Scenes.ZoneScene + "/"] = (player, path) => Scenes.Tex(path);
	}

	/// <summary>A fish or a flock of gulls: the root with a mover child (renderer, path script) and four waypoints around it.</summary>
	public static Transform Wanderer<T>(string name, string child) where T : MonoBehaviour
	{
		GameObject root = Scenes.Obj(name);
		GameObject mover = Scenes.Obj(child, root.transform);
		MeshRenderer look = Scenes.Add<MeshRenderer>(mover);
		Transform[] points = new[] { new Vector3(20, 0, 0), new Vector3(20, 0, 20), new Vector3(-20, 0, 20), new Vector3(-20, 0, 0) }
			.Select((p, i) => { Transform t = Child(root, "WP" + i); t.localPosition = p; return t; }).ToArray();
		T path = Scenes.Add<T>(mover);
		if (path is FishPath f) { f.waypoints = points; f.fish_renderer = look; f.speed = 3f; f.loop = true; }
		if (path is SeagullPath g) { g.waypoints = points; g.visibilityRenderer = look; g.speed = 6f; g.sounds = new[] { Scenes.Clip("gull") }; }
		return root.transform;
	}

	/// <summary>An NPC boat as NPCPath and the ports take it: buoyancy, bobbing, the motor's sound, the wake, the
	/// skipper's label, and the sails of a sailboat.</summary>
	static GameObject BuildNPCBoat(string name)
	{
		GameObject boat = Scenes.Obj(name);
		boat.layer = LayerMask.NameToLayer("NPC");
		Scenes.Add<Rigidbody>(boat);
		Scenes.Add<MeshCollider>(boat).sharedMesh = new Mesh { name = name, bounds = new Bounds(Vector3.zero, new Vector3(3, 2, 9)) };
		MeshRenderer hull = Scenes.Add<MeshRenderer>(Child(boat, "Hull").gameObject);
		Scenes.Add<BobbingBoat>(boat).carina_medium = hull;
		BoyancyNPC buoyancy = Scenes.Add<BoyancyNPC>(boat);
		buoyancy.objectRenderer1 = buoyancy.objectRenderer2 = hull;
		buoyancy.enabled = false;
		AudioSource motor = Scenes.Add<AudioSource>(boat);
		motor.clip = Scenes.Clip("npcMotor");
		motor.playOnAwake = false;
		Scenes.Add<ParticleEmitter>(Child(boat, "Wake").gameObject);
		Scenes.Add<MeshRenderer>(Child(boat, "Label").gameObject).material = new Material((Shader)null) { name = "Label" };
		if (name.Contains("Sailboat"))
		{
			Scenes.Add<MeshRenderer>(Child(boat, "FrontSail").gameObject);
			Scenes.Add<MeshRenderer>(Scenes.Obj("BackSail", Child(boat, "MainSail")));
		}
		return boat;
	}
}
