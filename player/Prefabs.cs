// The prefabs that Resources.Load and the downloaded asset bundles used to hold, built in code as assets
// (not in the scene) when the game first asks for them.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Prefabs
{
	/// <summary>Builders of Resources paths; a path ending in '/' serves every path below it.</summary>
	static readonly Dictionary<string, Func<Player, string, UnityEngine.Object>> s_Resources = new Dictionary<string, Func<Player, string, UnityEngine.Object>>();
	/// <summary>Builders of asset bundles by name.</summary>
	static readonly Dictionary<string, Func<Player, string, AssetBundle>> s_Bundles = new Dictionary<string, Func<Player, string, AssetBundle>>();

	static Prefabs()
	{
		s_Resources["skippers/"] = (player, path) => Scenes.Tex(path);
		Register();
	}

	static partial void Register();

	public static UnityEngine.Object Resource(Player player, string path)
	{
		if (s_Resources.TryGetValue(path, out var build)) return build(player, path);
		int cut = path.LastIndexOf('/');
		if (cut >= 0 && s_Resources.TryGetValue(path.Substring(0, cut + 1), out build)) return build(player, path);
		return null;
	}

	public static AssetBundle Bundle(Player player, string name)
	{
		return s_Bundles.TryGetValue(name, out var build) ? build(player, name) : null;
	}

	/// <summary>A bundle whose main asset is the given prefab.</summary>
	public static AssetBundle BundleOf(string name, UnityEngine.Object main)
	{
		var bundle = new AssetBundle { name = name, mainAsset = main };
		bundle.assets[main.name] = main;
		return bundle;
	}
}
