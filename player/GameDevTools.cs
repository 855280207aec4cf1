// The game scene's parts for the developer tools and older scripts that a developer attaches with `add`:
// the GUI layer of the main camera (TestOnMouseOver), a GUI text (TestBundles writes to it, the GUI layer
// hits it), the pivot with a camera that CameraDock_old turns, and the boat bundle that TestBundles loads.
using UnityEngine;

public static partial class Scenes
{
	static void BuildDevTools()
	{
		Add<GUILayer>(GameObject.FindWithTag("MainCamera"));
		GameObject info = Obj("TestInfo");
		info.transform.position = new Vector3(0.5f, 0.5f, 0f);
		Add<GUIText>(info);
		GameObject dock = Obj("DockCamera", Obj("DockPivot").transform);
		Add<Camera>(dock);
		Add<SphereCollider>(dock);
	}
}

public static partial class Prefabs
{
	/// <summary>The bundle TestBundles loads: a boat with the detail models it switches.</summary>
	static AssetBundle BuildTestBundle(string name)
	{
		GameObject boat = BuildBoatPrefab(name, 0, 18f, 15f, new[] { 5, 3, 3, 4 });
		foreach (string lod in new[] { "Boat-High", "Boat-Medium", "Boat-Low" }) Child(boat, lod);
		return BundleOf(name, boat);
	}
}
