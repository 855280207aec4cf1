// The treasure hunt's part of the game scene: the treasure spot prefab and stories (Treasure), the
// underwater world that Treasure.dive shows (the Dive object with its treasures and coins), the diver's
// swim group, the underwater look of the style cameras, and the caustics that follow the camera.
using System;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>An asset (prefab) built in code: not in the scene, copied by Instantiate.</summary>
	static GameObject AssetObj(string name, Func<GameObject, GameObject> build)
	{
		bool saved = Engine.BuildingAssets;
		Engine.BuildingAssets = true;
		try { return build(Obj(name)); }
		finally { Engine.BuildingAssets = saved; }
	}

	/// <summary>A particle effect prefab that the finds leave behind (Treasure_item, Treasure_Coins remove it by name).</summary>
	static GameObject Effect(string name) { return AssetObj(name, go => { Add<ParticleSystem>(go); return go; }); }

	static BoxCollider TriggerBox(GameObject go, Vector3 size)
	{
		BoxCollider box = Add<BoxCollider>(go);
		box.isTrigger = true;
		box.size = size;
		return box;
	}

	static void BuildDiving(Player player)
	{
		// the stories' pictures and the spot the boat sails to; the spot lies within 600 of the boat in
		// a random bearing (the radar shows it); its zone (a placeholder size), 40 across, lights the dive button
		// when the boat sails into it
		Treasure treasure = GameObject.Find("HUD").GetComponent<Treasure>();
		treasure.treasurePics = new Texture2D[7];
		for (int i = 0; i < 7; i++) treasure.treasurePics[i] = Tex("treasure" + i);
		treasure.treasureSpotPrefab = AssetObj("TreasureSpot", spot =>
		{
			spot.tag = "TreasureSpot";
			Obj("TreasureLabel", spot.transform);
			TriggerBox(spot, new Vector3(40f, 10f, 40f));
			Add<TreasureZone>(spot);
			return spot;
		});

		// the underwater world where Treasure.dive takes the boat (x 5100..5900, z 100..900, the diver starts 7
		// south of it, 4 deep): a floor 15 deep (placeholder sizes), the treasure of stories 0 to 5 on it in the
		// middle with the coins strewn round it, the last story's treasure near the north end; the map points to
		// the treasure; the area's edges (100 wide, 50 beyond where the boat can be, down to 25 deep) are triggers for
		// Swim_Bounds
		GameObject dive = GameObject.FindWithTag("Dive");
		Dive d = Add<Dive>(dive);
		d.hudSkin = Skin(player);
		d.bloop = Clip("bloop");
		d.diveBG = Tex("diveBG");
		d.oxygene = new Texture[12];
		for (int i = 0; i < 12; i++) d.oxygene[i] = Tex("oxygene" + i);
		Add<AudioSource>(dive).clip = Clip("underwaterMusic", 60f);
		TreasureUnderwater under = Add<TreasureUnderwater>(dive);
		under.water = Obj("UnderwaterWater", dive.transform);
		under.treasureSpawns = new Transform[7];
		GameObject found = Effect("particle9_found");
		for (int i = 0; i < 7; i++)
		{
			GameObject item = Obj("Treasure" + i, dive.transform);
			item.transform.position = new Vector3(5500f, -14.25f, i < 6 ? 500f : 880f);
			Add<MeshRenderer>(item);
			TriggerBox(item, new Vector3(2f, 1.5f, 1.5f));
			Add<Treasure_item>(item).foundPrefab = found;
			under.treasureSpawns[i] = item.transform;
		}
		GameObject coins = Obj("Coins", dive.transform);
		coins.transform.position = new Vector3(5500f, -14.75f, 500f);
		TriggerBox(coins, new Vector3(4f, 0.5f, 4f));
		Add<Treasure_Coins>(coins).foundPrefab = Effect("particle10_coins");
		foreach (Vector3 edge in new[] { new Vector3(5000f, -10f, 500f), new Vector3(6000f, -10f, 500f), new Vector3(5500f, -10f, 0f), new Vector3(5500f, -10f, 1000f) })
		{
			GameObject bound = Obj("Bounds", dive.transform);
			bound.transform.position = edge;
			// the west and east edges run north to south
			TriggerBox(bound, edge.z == 500f ? new Vector3(100f, 30f, 1100f) : new Vector3(1100f, 30f, 100f));
		}

		// the diver's group: Dive places it behind the boat and puts the swimmer in it
		GameObject group = Obj("SwimGroup", null, "SwimGroup");
		Add<Swim>(group).enabled = false;
		Add<Swim_Bounds>(group);
		Add<Swim_groundtrigger>(group);
		Add<AudioSource>(group).clip = Clip("breathing");
		Add<BoxCollider>(group).size = Vector3.one;
		Rigidbody body = Add<Rigidbody>(group);
		body.isKinematic = true;
		body.useGravity = false;

		// the diving style camera (Dive shows it) switches to the underwater look below the surface; the things
		// it hides need renderers
		GameObject diving = GameObject.Find("Camera-UNDERWATER");
		Add<WaterPostEffect>(diving).enabled = false;
		Add<CameraUnderwater>(diving).UnderwaterFogDensity = 0.05f;
		foreach (string name in new[] { "Throttle-Base", "Throttle-Handle", "Winch", "Winch-Base" })
			Add<MeshRenderer>(GameObject.Find(name));
		Add<FollowCam>(GameObject.FindWithTag("Caustics")).pos_y = -1f;
	}
}
