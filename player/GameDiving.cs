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
		// a random bearing, its zone (a placeholder size) reaches that far
		Treasure treasure = GameObject.Find("HUD").GetComponent<Treasure>();
		treasure.treasurePics = new Texture2D[7];
		for (int i = 0; i < 7; i++) treasure.treasurePics[i] = Tex("treasure" + i);
		treasure.treasureSpotPrefab = AssetObj("TreasureSpot", spot =>
		{
			spot.tag = "TreasureSpot";
			Obj("TreasureLabel", spot.transform);
			TriggerBox(spot, new Vector3(1300f, 50f, 1300f));
			Add<TreasureZone>(spot);
			return spot;
		});

		// the underwater world where Treasure.dive takes the boat (x 5100..5900, z 100..900): the coins and the
		// treasure of stories 0 to 5 lie all over its floor (4.75 below the surface and deeper, just under the
		// diver), the last story's treasure across its north end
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
			item.transform.position = new Vector3(5500f, -27.5f, i < 6 ? 500f : 960f);
			Add<MeshRenderer>(item);
			TriggerBox(item, new Vector3(1000f, 45.5f, i < 6 ? 1000f : 10f));
			Add<Treasure_item>(item).foundPrefab = found;
			under.treasureSpawns[i] = item.transform;
		}
		GameObject coins = Obj("Coins", dive.transform);
		coins.transform.position = new Vector3(5500f, -27.5f, 500f);
		TriggerBox(coins, new Vector3(1000f, 45.5f, 1000f));
		Add<Treasure_Coins>(coins).foundPrefab = Effect("particle10_coins");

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
