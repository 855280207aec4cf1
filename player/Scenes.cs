// The game's scenes, built in code: only the objects that the scripts look up (by name, tag or type) and
// that the jobs need, with the project's scripts attached and the inspector values they need. Art is a
// blank placeholder.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	public static bool Build(Player player, string name)
	{
		switch (name)
		{
			case Player.FirstScene: Loading(player); return true;
			case "_Menu_SCENE": Menu(player); return true;
			case "SplashIntro": SplashIntro(player); return true;
			case "_Mother_SCENE": return BuildGame(player);
			case ZoneScene: BuildZone(name); return true;
		}
		return false;
	}

	static partial void BuildGameScene(Player player, ref bool built);
	static bool BuildGame(Player player)
	{
		bool built = false;
		BuildGameScene(player, ref built);
		return built;
	}

	// ------------------------------------------------ building blocks

	public static GameObject Obj(string name, Transform parent = null, string tag = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		if (tag != null) go.tag = tag;
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	public static Texture2D Tex(string name) { return new Texture2D(64, 64) { name = name }; }

	public static AudioClip Clip(string name, float length = 2f) { return new AudioClip { name = name, length = length }; }

	/// <summary>A skin with the game's styles (settings.txt names them).</summary>
	public static GUISkin Skin(Player player)
	{
		var skin = new GUISkin { name = "hudSkin" };
		skin.customStyles = player.Styles.Select(s => new GUIStyle { name = s }).ToArray();
		return skin;
	}

	public static Animation Anim(GameObject go, params string[] clips)
	{
		Animation a = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
		foreach (string c in clips) a.AddClip(new AnimationClip { name = c, length = 1f }, c);
		return a;
	}

	// ------------------------------------------------ the loading screen

	static void Loading(Player player)
	{
		GameObject go = Obj("Loading");
		Add<StartGame>(go);
		ProgressBar bar = Add<ProgressBar>(go);
		bar.levelToLoad = "_Menu_SCENE";
		bar.hudSkin = Skin(player);
		bar.bgImage = Tex("loading");
		bar.progressBarEmpty = Tex("progressBarEmpty");
		bar.progressBarFull = Tex("progressBarFull");
		Obj("Main Camera", null, "MainCamera").AddComponent<Camera>();
	}

	// ------------------------------------------------ the main menu

	static void Menu(Player player)
	{
		GameObject cam = Obj("Main Camera", null, "MainCamera");
		Add<Camera>(cam);
		Add<AudioListener>(cam);
		foreach (string style in new[] { "Camera-DEFAULT", "Camera-TROPIC", "Camera-CINEMATIC", "Camera-OLDSTYLE" })
		{
			GameObject c = Obj(style, cam.transform);
			Add<Camera>(c);
			Add<DepthOfField>(c);
			Add<AntialiasingAsPostEffect>(c);
		}
		Performance perf = Add<Performance>(cam);
		perf.menuSkin = Skin(player);
		perf.optionsStyle = new GUIStyle { name = "optionsStyle" };

		GameObject panels = Obj("MainMenu");
		UIPanelManager manager = Add<UIPanelManager>(panels);
		foreach (string panel in new[] { "Main", "Options" }) Obj(panel, panels.transform).SetActive(false);

		GameObject controller = Obj("MenuController");
		Add<GUIText>(controller);
		Add<AudioSource>(controller).clip = Clip("menuMusic", 120f);
		MenuGUI menu = Add<MenuGUI>(controller);
		menu.mainMenu = manager;
		menu.hudSkin = Skin(player);
		menu.bgInfo = Tex("bgInfo");

		Add<MoveObject>(Obj("MoveObject"));

		for (int id = 1; id <= 2; id++)
		{
			GameObject skipper = Obj("Skipper" + id);
			skipper.transform.position = new Vector3(-1420f + 3f * id, 2f, -1080f);
			Anim(skipper, "StandMenuF");
			Add<BoxCollider>(skipper);
			GameObject label = Obj("Name", skipper.transform);
			MenuSelectHero hero = Add<MenuSelectHero>(skipper);
			hero.hero_ID = id;
			hero.nameText = Add<TextMesh>(label);
		}

		GameObject water = Obj("Water", null, "Water");
		Add<Ocean>(water);
		Add<SeaBehavior>(water);
		Add<Terrain>(Obj("Terrain"));
	}

	// ------------------------------------------------ the intro

	static void SplashIntro(Player player)
	{
		Obj("Main Camera", null, "MainCamera").AddComponent<Camera>();
		GameObject splash = Obj("SplashVideo");
		splash.transform.position = new Vector3(0.5f, 0.5f, 0f);
		Add<GUITexture>(splash).texture = new MovieTexture { name = "intro", duration = 30f };
		Add<SplashVideo>(splash).levelToLoad = "_Mother_SCENE";
	}
}
