// The game scene's prefabs, built in code as assets: the boat bundles of bundles/Types.txt, the area bundles
// that Simulation.Awake loads, and the Resources prefabs of the skipper and the tourists. One method per kind.
using System;
using System.Linq;
using UnityEngine;

public static partial class Prefabs
{
	static partial void Register()
	{
		// boat bundles by name: BoatValues.boatType (1 sails), top speed, travel speed, and the shop's grades
		// (speed, control, luxury, cost)
		s_Bundles["TOURISTBOAT"] = (player, name) => BundleOf(name, BuildBoatPrefab(name, 0, 10f, 8f, new[] { 2, 2, 1, 1 }));
		s_Bundles["SPEEDBOAT"] = (player, name) => BundleOf(name, BuildBoatPrefab(name, 0, 16f, 14f, new[] { 4, 3, 2, 3 }));
		s_Bundles["SAILBOAT"] = (player, name) => BundleOf(name, BuildBoatPrefab(name, 1, 12f, 10f, new[] { 3, 2, 4, 4 }));
		s_Bundles["MISSIONAREAS"] = (player, name) => BundleOf(name, BuildMissionAreas());
		s_Bundles["PIRATEAREAS"] = (player, name) => BundleOf(name, BuildPirateAreas());
		s_Bundles["SERVICEAREAS"] = (player, name) => BundleOf(name, BuildServiceAreas());
		s_Bundles["NPCAREAS"] = (player, name) => BundleOf(name, Scenes.Obj("NPCAreas"));
		s_Resources["hero/"] = (player, path) => BuildHeroPrefab(path.Substring(5));
		s_Resources["Characters/"] = (player, path) => BuildTouristPrefab(path.Substring(11));
		s_Resources["Pirates/"] = (player, path) => BuildPirateArea(path.Substring(8));
		s_Bundles["POWERBOAT-1"] = (player, name) => BuildTestBundle(name);
		RegisterWorld();
		s_Resources["properties/"] = (player, path) => Scenes.Tex(path);
	}

	static Transform Child(GameObject parent, string name) { return Scenes.Obj(name, parent.transform).transform; }

	static AudioSource Audio(GameObject parent, string name)
	{
		AudioSource a = Scenes.Add<AudioSource>(Scenes.Obj(name, parent.transform));
		a.clip = Scenes.Clip(name);
		a.playOnAwake = false;
		return a;
	}

	// ------------------------------------------------ boats

	/// <summary>A boat as Simulation.SetBoatAsPlayer and the shop take it: the driving scripts off, with the
	/// children the scripts find (spawn points, sounds, and for a sailboat the sails).</summary>
	static GameObject BuildBoatPrefab(string name, int type, float maxSpeed, float velocity, int[] grades)
	{
		GameObject boat = Scenes.Obj(name);
		Scenes.Add<Rigidbody>(boat).mass = 3000;
		Scenes.Add<ConstantForce>(boat);
		Scenes.Add<BoxCollider>(boat).size = new Vector3(3, 3, 10);
		BoatValues values = Scenes.Add<BoatValues>(boat);
		values.boatType = type;
		values.boat_velocity = velocity;
		values.boatValues = grades;
		MoveBoat move = Scenes.Add<MoveBoat>(boat);
		move.b_MaxSpeed = maxSpeed;
		move.b_AccelerationSpeed = 2f;
		move.b_DeAccelerationSpeed = 3f;
		move.b_DragForce = 1f;
		// the script's defaults (10000, drag z 0.2) lift the bow past what the buoyancy rights: the boat would flip
		move.engineForce = 1000f;
		move.drag = new Vector3(6, 4, 2);
		// the script's volume (9000) lifts the 3000 mass with a third of the hull under water: the boat would ride 0.5
		// high, past the 0.3 where KeepTrack counts it out of the water; at 5500 its centre rides a little under the
		// sea, and a water drag factor of 5 (the script's 8) keeps the deeper hull's drag as it was
		move.volume = 5500;
		move.waterDragFactor = 5;
		move.b_motorFactor = 0.05f;
		move.heroAnimStand = "Stand";
		move.heroAnimDrive = "Drive";
		move.camFollowDistance = -12f;
		move.camSkipperDistance = -3f;
		move.steeringWheel = Child(boat, "SteeringWheel");
		move.wakeLeft = Scenes.Add<ParticleSystem>(Child(boat, "WakeLeft").gameObject);
		move.wakeRight = Scenes.Add<ParticleSystem>(Child(boat, "WakeRight").gameObject);
		Scenes.Add<Sailboat>(boat);
		// Navigate's speeds by sail trim (0..6) for each point of sail
		Navigate navigate = Scenes.Add<Navigate>(boat);
		navigate.sail_Closehauled = new float[] { 1, 2, 3, 4, 3, 2, 1 };
		navigate.sail_Closereach = new float[] { 1, 3, 4, 5, 4, 3, 2 };
		navigate.sail_Beamreach = new float[] { 2, 4, 5, 6, 6, 5, 4 };
		navigate.sail_Broadreach = new float[] { 2, 3, 5, 6, 7, 7, 6 };
		navigate.sail_Downwind = new float[] { 2, 3, 4, 5, 6, 7, 7 };
		navigate.sail_Downwind_full = new float[] { 2, 3, 4, 5, 6, 7, 8 };
		BobbingBoat bobbing = Scenes.Add<BobbingBoat>(boat);
		bobbing.carina_medium = Scenes.Add<MeshRenderer>(Child(boat, "carina_medium").gameObject);
		Scenes.Add<SelfRotate>(boat);
		Scenes.Add<Map>(boat);
		foreach (Behaviour b in boat.GetComponents<Behaviour>()) b.enabled = b is BoatValues;

		Child(boat, "HeroSpawn").localPosition = new Vector3(0, 1f, -1f);
		Child(boat, "BoatCameraSpawn").localPosition = new Vector3(0, 4f, -30f);
		// the bow and stern marks that ParkingZone looks for
		for (int i = 1; i <= 2; i++) Scenes.Add<BoxCollider>(Scenes.Obj("Parking" + i, boat.transform, "parking" + i)).center = new Vector3(0, 0, i == 1 ? 4f : -4f);
		for (int i = 0; i < 2; i++)
		{
			Transform seat = Child(boat, "TouristSpawn");
			seat.localPosition = new Vector3(i == 0 ? -0.8f : 0.8f, 1f, 1.5f);
			Scenes.Add<TouristAnimation>(seat.gameObject).animId = "SitBench" + (i + 1);
		}
		foreach (string sound in new[] { "Audio - Motor", "Audio - SeaSplash", "Audio - Sails", "Audio - InIrons", "Audio - SailsDown" }) Audio(boat, sound).loop = sound != "Audio - SailsDown";
		if (type == 1)
		{
			Transform main = Child(boat, "MainSail");
			Sail(Scenes.Obj("BackSail", main).gameObject);
			Sail(Child(boat, "FrontSail").gameObject);
			Scenes.Add<MeshRenderer>(Child(boat, "MazemenoBack").gameObject);
			Scenes.Add<MeshRenderer>(Child(boat, "MazemenoFront").gameObject);
		}
		return boat;
	}

	/// <summary>A sail that SailsMorpher morphs through its 28 key shapes (trim 0..7, down 9..13, up 15..18, in irons 20..27).</summary>
	static void Sail(GameObject sail)
	{
		Scenes.Add<MeshFilter>(sail);
		Scenes.Add<MeshRenderer>(sail);
		Scenes.Add<SailsMorpher>(sail).m_Meshes = Enumerable.Range(0, 28).Select(i => new Mesh { name = "Sail" + i }).ToArray();
		Scenes.Anim(sail, "SailLeft", "SailRight");
	}

	// ------------------------------------------------ areas

	/// <summary>A trigger box of the given size at a world position, under the parent.</summary>
	static GameObject Trigger(GameObject parent, string name, Vector3 position, float size)
	{
		GameObject go = Scenes.Obj(name, parent.transform);
		go.transform.position = position;
		BoxCollider box = Scenes.Add<BoxCollider>(go);
		box.isTrigger = true;
		box.size = new Vector3(size, 50f, size);
		return go;
	}

	/// <summary>The mission zones: triggers that start a random mission when the player's boat enters.</summary>
	static GameObject BuildMissionAreas()
	{
		GameObject root = Scenes.Obj("MissionAreas");
		Vector3[] at = { new Vector3(1573, 0, 660), new Vector3(-1500, 0, 2000), new Vector3(2000, 0, 500), new Vector3(1000, 0, -600) };
		for (int i = 0; i < at.Length; i++) Scenes.Add<MissionController>(Trigger(root, "MissionArea" + (i + 1), at[i], 200f));
		return root;
	}

	/// <summary>The pirate zones: triggers where a pirate attack may start.</summary>
	static GameObject BuildPirateAreas()
	{
		GameObject root = Scenes.Obj("PirateAreas");
		Vector3[] at = { new Vector3(1100, 0, 280), new Vector3(2684, 0, 2003) };
		for (int i = 0; i < at.Length; i++)
		{
			PirateController pirates = Scenes.Add<PirateController>(Trigger(root, "PirateArea" + (i + 1), at[i], 300f));
			pirates.PirateAreaPrefab = "PirateArea" + (i + 1);
			pirates.maxAllowedDistance = 600f;
			pirates.missionFailedMusic = Scenes.Clip("missionFailed");
		}
		return root;
	}

	/// <summary>The shipyards where a sunk boat is mended (PortServiceAreaController.GoNearestYard).</summary>
	static GameObject BuildServiceAreas()
	{
		GameObject root = Scenes.Obj("ServiceAreas");
		PortServiceAreaController yards = Scenes.Add<PortServiceAreaController>(root);
		yards.serviceSound = Scenes.Clip("service");
		Vector3[] at = { new Vector3(-700, 0, 1400), new Vector3(900, 0, 520), new Vector3(2600, 0, 2250), new Vector3(-1450, 0, -850) };
		yards.shippyard_spawn = new Transform[at.Length];
		for (int i = 0; i < at.Length; i++) (yards.shippyard_spawn[i] = Child(root, "Shipyard" + (i + 1))).position = at[i];
		return root;
	}

	// ------------------------------------------------ people

	/// <summary>The skipper ("hero/maleHero", "hero/femaleHero"): the boat's pose clips and the diving gear.</summary>
	static GameObject BuildHeroPrefab(string name)
	{
		GameObject hero = Scenes.Obj(name);
		Scenes.Anim(hero, "Stand", "Drive", "Crash", "turnheadL", "turnheadR", "turnheadB", "taxiboatTurn", "turn", "SwimForward", "SwimStands");
		HeroAccesories gear = Scenes.Add<HeroAccesories>(hero);
		gear.mask = Child(hero, "Mask").gameObject;
		gear.pedilo1 = Child(hero, "Pedilo1").gameObject;
		gear.pedilo2 = Child(hero, "Pedilo2").gameObject;
		gear.oxygene = Child(hero, "Oxygene").gameObject;
		gear.bubbles = Child(hero, "Bubbles").gameObject;
		Scenes.Add<ParticleSystem>(gear.bubbles);
		gear.sunglasses = Child(hero, "Sunglasses").gameObject;
		Scenes.Add<HeroAnimation>(hero).enabled = false;
		Scenes.Add<HeroDiving>(hero).enabled = false;
		return hero;
	}

	/// <summary>A tourist ("Characters/NAME"): its "Tourist" child with the seats' and spots' clips, the mark (ClickMan), and
	/// the walk (HumanPath, off until the tourist stands on a path spot) that the mark's visibility switches.</summary>
	static GameObject BuildTouristPrefab(string name)
	{
		GameObject root = Scenes.Obj(name);
		Scenes.Add<HumanPath>(root).enabled = false;
		Scenes.Anim(Child(root, "Tourist").gameObject, "SitBench1", "SitBench2", "SunBed1", "SunBed2", "SitYacht1", "Stand1", "Stand2", "Stand3", "Stand4",
			"Walk1", "Walk2", "Dance1", "Dance2", "Dance3", "Dance4");
		// the clickable mark over the tourist in port (its name is the client's on the booking panel)
		GameObject mark = Scenes.Obj("Fahrgast", root.transform, "character");
		Scenes.Add<MeshRenderer>(mark);
		Scenes.Add<BoxCollider>(mark);
		Scenes.Add<ClickMan>(mark);
		Scenes.Add<SelfRotateLabel>(mark);
		Scenes.Add<ScaleToCameraDistance>(mark);
		// on a child of the root: the boat's passenger copies only the "Tourist" child, whose parent is then none
		Scenes.Add<visibility_Character>(mark);
		return root;
	}
}
