// The game scene "_Mother_SCENE", built in code: the objects that Simulation.Awake and the game's scripts
// look up (by type, tag and name), one method per area. Simulation comes first, so its Awake runs before
// the others', as it gathers and hides them.
using System;
using UnityEngine;

public static partial class Scenes
{
	static partial void BuildGameScene(Player player, ref bool built)
	{
		Add<Simulation>(Obj("Simulation"));
		BuildCameras(player);
		BuildControls();
		BuildHud(player);
		BuildPanels(player);
		BuildEnvironment();
		BuildMap();
		BuildWorldObjects();
		BuildSounds();
		BuildDriving();
		BuildPorts(player);
		BuildMissions(player);
		BuildWorld(player);
		BuildDiving(player);
		BuildMenu();
		BuildDevTools();
		built = true;
	}

	/// <summary>A named object with an audio source that doesn't play on awake.</summary>
	public static AudioSource Sound(string name, Transform parent = null, string tag = null)
	{
		AudioSource a = Add<AudioSource>(Obj(name, parent, tag));
		a.Stop();
		a.clip = Clip(name);
		a.playOnAwake = false;
		return a;
	}

	// ------------------------------------------------ cameras

	/// <summary>The main camera with its style cameras (Simulation.activateCamera), the camera controllers
	/// that Cameras.SelectCamera switches, rain, and the map and stats cameras.</summary>
	static void BuildCameras(Player player)
	{
		GameObject cam = Obj("Main Camera", null, "MainCamera");
		Add<Camera>(cam);
		Add<AudioListener>(cam);
		Rigidbody body = Add<Rigidbody>(cam);
		body.isKinematic = true;
		body.useGravity = false;
		Add<SphereCollider>(cam);
		Add<BlurEffect>(cam);
		Cameras cameras = Add<Cameras>(cam);
		cameras.hudSkin = Skin(player);
		cameras.cameraTex = Tex("cameraTex");
		foreach (Type t in new[] { typeof(CameraFollow), typeof(CameraOrbit), typeof(CameraSkipper), typeof(CameraFirstPerson), typeof(CameraDock),
			typeof(CameraPhoto), typeof(CameraRescue), typeof(CameraFollowCharacter), typeof(CameraSwim), typeof(CameraPreview) })
			((Behaviour)cam.AddComponent(t)).enabled = false;
		foreach (string style in new[] { "Camera-DEFAULT", "Camera-TROPIC", "Camera-CINEMATIC", "Camera-OLDSTYLE", "Camera-UNDERWATER" })
		{
			GameObject c = Obj(style, cam.transform);
			Add<Camera>(c);
			Add<DepthOfField>(c);
			Add<AntialiasingAsPostEffect>(c);
		}
		Sound("Rain", cam.transform);
		GameObject drops = Obj("RainDrops");
		Add<ParticleEmitter>(drops);
		Add<RainDrops>(drops);
		Add<Camera>(Obj("CameraMap"));
		Add<Camera>(Obj("CameraStats"));
	}

	/// <summary>The throttle and the winch in front of the camera (Functions.setControls shows one of them).</summary>
	static void BuildControls()
	{
		Transform cam = GameObject.FindWithTag("MainCamera").transform;
		GameObject throttle = Obj("Throttle", cam, "Throttle");
		throttle.transform.localPosition = new Vector3(-1.3f, -0.53f, 1.75f);
		Obj("Throttle-Base", throttle.transform, "Throttle-Base");
		Add<ThrottleHandler>(Obj("Throttle-Handle", throttle.transform, "Throttle-Handle"));
		GameObject winch = Obj("Winch-Group", cam);
		Add<WinchHandler>(Sound("Winch", winch.transform, "Winch").gameObject);
		Obj("Winch-Base", winch.transform);
	}

	// ------------------------------------------------ HUD

	/// <summary>The game's singletons that Simulation.Awake finds by type, on one HUD object.</summary>
	static void BuildHud(Player player)
	{
		GameObject hud = Obj("HUD");
		Add<Functions>(hud);
		Messages messages = Add<Messages>(hud);
		messages.hudSkin = Skin(player);
		messages.iconTexture = Tex("iconTexture");
		PopUp popUp = Add<PopUp>(hud);
		popUp.hudSkin = Skin(player);
		popUp.messageBackdrop = Tex("messageBackdrop");
		popUp.popupClip = Clip("popup");
		Add<FadeInOut>(hud).MaskTexture = Tex("MaskTexture");
		Add<CountdownTimer>(hud).missionFailedMusic = Clip("missionFailed");
		HUD_top top = Add<HUD_top>(hud);
		top.hudSkin = Skin(player);
		top.HUDInfo = Tex("HUDInfo");
		top.HUDInfo_damage = Tex("HUDInfo_damage");
		top.HUDMenu = Tex("HUDMenu");
		top.bar_bground = Tex("bar_bground");
		top.bar = Tex("bar");
		top.barHighlight = Tex("barHighlight");
		top.map = top.forecast = top.rank = top.sell = top.skipper_stat = top.property = top.boat = top.treasure = top.expenses = 1;
		Add<KeyPressControl>(hud);
		Add<HighScore>(hud);
		Add<DockingMode>(hud);
		Add<Properties>(hud);
		Treasure treasure = Add<Treasure>(hud);
		treasure.diveSound = Clip("dive");
		treasure.missionSuccessMusic = Clip("missionSuccess");
		treasure.missionFailMusic = Clip("missionFail");
		Pause pause = Add<Pause>(hud);
		pause.hudSkin = Skin(player);
		pause.AreYouSure = Tex("AreYouSure");
		pause.GameControls = Tex("GameControls");
		Ranking ranking = Add<Ranking>(hud);
		ranking.hudSkin = Skin(player);
		ranking.rankPopUp = Tex("rankPopUp");
		ranking.b_up = Tex("b_up");
		ranking.b_down = Tex("b_down");
		HUD_indicators indicators = Add<HUD_indicators>(hud);
		indicators.hudSkin = Skin(player);
		indicators.slider_red_style = new GUIStyle { name = "slider_red" };
		indicators.slider_orange_style = new GUIStyle { name = "slider_orange" };
		indicators.slider_bar1 = new GUIStyle { name = "slider_bar1" };
		indicators.slider_bar2 = new GUIStyle { name = "slider_bar2" };
		foreach (string tex in new[] { "bgGUI", "bgSpeed", "bgBar", "speed_needle", "wind_needle", "target_needle", "b_Anchor_Dis", "b_Radar_Dis", "b_Dive_Dis", "b_Info_Dis" })
			typeof(HUD_indicators).GetField(tex).SetValue(indicators, Tex(tex));
		indicators.click = Clip("click");
		Radar radar = Add<Radar>(Obj("Radar", null, "Radar"));
		radar.radarBG = Tex("radarBG");
		radar.blip = Tex("blip");
		radar.blip2 = Tex("blip2");
		radar.blip3 = Tex("blip3");
		GameObject tutorial = Obj("Tutorial");
		Add<AudioSource>(tutorial).clip = Clip("tutorial");
		Tutorial t = Add<Tutorial>(tutorial);
		t.hudSkin = Skin(player);
		t.AreYouSure = Tex("AreYouSure");
		// the software cursor, and two overlays that the keys S and D hide
		Cursor cursor = Add<Cursor>(Obj("Cursor"));
		cursor.cursorImagePoint = Tex("cursorPoint");
		cursor.cursorImageDrag = Tex("cursorDrag");
		GUITexture logo = Add<GUITexture>(Obj("HUD-Logo"));
		logo.texture = Tex("hudLogo");
		Add<DisableHUD>(logo.gameObject);
		GUITexture frame = Add<GUITexture>(Obj("HUD-Frame"));
		frame.texture = Tex("hudFrame");
		Add<HUD_Off>(frame.gameObject);
	}

	/// <summary>The bid and shop panels: their objects are hidden by Simulation.Awake and shown by the HUD.</summary>
	static void BuildPanels(Player player)
	{
		BID_Property property = Add<BID_Property>(Obj("BID_Property"));
		property.hudSkin = Skin(player);
		BID_Passenger passenger = Add<BID_Passenger>(Obj("BID_Passenger"));
		passenger.hudSkin = Skin(player);
		GameObject shop = Obj("BID_Boat");
		BID_Boat boat = Add<BID_Boat>(shop);
		boat.hudSkin = Skin(player);
		boat.spawnPoint = Obj("BoatSpawn", shop.transform).transform;
		boat.grades = new[] { Tex("grade1"), Tex("grade2"), Tex("grade3"), Tex("grade4"), Tex("grade5") };
		boat.boughtTex = Tex("boughtTex");
		boat.click = Clip("click");
		boat.stampSound = Clip("stamp");
		BID_Other other = Add<BID_Other>(Obj("BID_Other"));
		other.hudSkin = Skin(player);
	}

	// ------------------------------------------------ sea, sky and weather

	/// <summary>The sea, the time of day with its lights, clouds and sky, the weather and the graphics settings.</summary>
	static void BuildEnvironment()
	{
		Add<Ocean>(Obj("Water", null, "Water"));
		Add<Weather>(Obj("Weather"));
		GameObject sky = Obj("TimeOfDay");
		TimeOfDay tod = Add<TimeOfDay>(sky);
		Light Lamp(string name) { Light l = Add<Light>(Obj(name, sky.transform)); l.type = LightType.Directional; return l; }
		tod.sun = Lamp("Sun");
		tod.nightlight = Lamp("NightLight");
		tod.underwaterlight = Lamp("UnderwaterLight");
		tod.Cloud_dome = Obj("Skydome", sky.transform);
		Add<MeshRenderer>(tod.Cloud_dome);
		tod.cloud_High = Obj("Cloud-High", sky.transform);
		tod.cloud_Low = Obj("Cloud-Low", sky.transform);
		foreach (GameObject cloud in new[] { tod.cloud_High, tod.cloud_Low }) { Add<ParticleEmitter>(cloud); Add<ParticleRenderer>(cloud); }
		tod.wind = Sound("Wind-Blowing", sky.transform).gameObject;
		tod.thunderSound = Clip("thunder");
		tod.SkyBoxMaterial1 = new Material((Shader)null) { name = "SkyBox1" };
		tod.SkyBoxMaterial2 = new Material((Shader)null) { name = "SkyBox2" };
		tod.Day_Material = new Material((Shader)null) { name = "Day" };
		tod.Night_Material = new Material((Shader)null) { name = "Night" };
		PerformanceInGame perf = Add<PerformanceInGame>(sky);
		perf.dayLight = tod.sun;
		perf.nightLight = tod.nightlight;
		// the scene's baked lightmaps, a far and a near map each; Lightmapping loads the nearest zone's at night
		LightmapSettings.lightmaps = new[] { new LightmapData(), new LightmapData() };
	}

	// ------------------------------------------------ map

	/// <summary>The map's objects (tag Map, hidden by Simulation.Awake) with a sign for each port, and the boat's dot (tag Mover).</summary>
	static void BuildMap()
	{
		GameObject map = Obj("Map", null, "Map");
		GameObject signs = Obj("MapSigns", map.transform, "MapSignControl");
		MapSignControl control = Add<MapSignControl>(signs);
		control.portSigns = new GameObject[52];
		for (int i = 0; i < control.portSigns.Length; i++)
		{
			GameObject sign = control.portSigns[i] = Obj("Sign" + i, signs.transform);
			sign.transform.position = new Vector3(-1390f + i % 13 * 30f, -402f, -760f + i / 13 * 100f);
			Add<TextMesh>(sign);
			Add<MeshRenderer>(sign);
			Add<MapSignFlashing>(sign);
		}
		Obj("Map-Mover", null, "Mover");
	}

	// ------------------------------------------------ world objects

	/// <summary>The tagged objects that Simulation.Awake gathers: wake, zones, missions, cruise ship ...</summary>
	static void BuildWorldObjects()
	{
		GameObject wake = Obj("BoatWake", null, "Wake1");
		Add<Wake>(wake);
		Add<ParticleEmitter>(Obj("WakeEmitter", wake.transform));
		Obj("BoatSelection", null, "SelectBoat");
		Obj("Timer", null, "Timer");
		Obj("Dive", null, "Dive");
		Obj("WindZoneCalm", null, "WindZoneCalm");
		Obj("WindZoneStorm", null, "WindZoneStorm");
		Add<MeshRenderer>(Obj("ParkingZone", null, "ParkingZone"));
		Obj("Caustics", null, "Caustics");
		for (int i = 0; i < 4; i++) Obj("Mission" + i, null, "Mission" + i);
		Obj("CruiseShip", null, "CruiseShip").transform.position = new Vector3(1500f, 0f, 2500f);
	}

	/// <summary>The sounds and music that Simulation.Awake finds by name.</summary>
	static void BuildSounds()
	{
		foreach (string name in new[] { "Sound-MoneyCount", "Sound-Collision", "Sound-Ding", "Sound-Click", "Sound-Zoom", "Sound-CrashLow",
			"Sound-CrashSoft", "Sound-CrashMedium", "Sound-CrashHard", "Sound-Underwater", "Music-Port", "Music-Chase" })
			Sound(name);
	}
}
