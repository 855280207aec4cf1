/*
 * Sets up a sailing game scene and holds its shared state in static fields that other scripts read
 * and write as Simulation members. Awake first picks the camera style and fills the fixed port,
 * property and prefab tables. It then either restores the player's state from PlayerPrefs or seeds
 * new-game values, and caches scene objects and components found by type, tag or name. After that
 * it starts coroutines that download the boat list and the player's boat asset bundle. The order
 * matters: ReadBoatsIntoArray must start before updateTouristBoatOwned, which waits on it, and
 * StartTheGame fades in only once _zonesLoading falls back to zero. OnApplicationQuit releases the
 * download and bundle and clears component references.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class Simulation : MonoBehaviour {
	/// <summary>
	/// SetBoatAsPlayer compares BoatValues.boatType against SAILBOAT to decide whether to enable
	/// the Sailboat and Navigate components, hide the Mazemeno renderers and lower the sails in buy
	/// mode.
	/// </summary>
	public static class BoatType { public const int SAILBOAT = 1; }
	/// <summary>
	/// When true, Awake skips PlayerPrefs and the bundle download, always takes the new-game
	/// branch, and uses the boat already in the scene tagged "Boat". SetBoatAsPlayer then leaves
	/// that boat where it was placed.
	/// </summary>
	public bool simulate = false;
	/// <summary>
	/// This is non-null from the start of ReadBoatsIntoArray until that coroutine finishes parsing.
	/// updateTouristBoatOwned polls it for null to know the boat lists are filled.
	/// </summary>
	private WWW boat_typesWWW;

	/// <summary>
	/// Every field below is static, so the values outlive this component and are shared with every
	/// other script; Awake resets the per-session ones each time it runs.
	/// </summary>
	public static GameObject _camera;
	public static Camera _camera_inner;
	public static int _cameraIndex;
	public static GameObject _cameraMap;
	public static GameObject _cameraStats;
	public static GameObject _boat;
	public static GameObject _water;
	public static AssetBundle _currentBoatBundle;
	public static AssetBundle _missionAreas;
	public static AssetBundle _pirateAreas;
	public static AssetBundle _serviceAreas;
	public static AssetBundle _npcAreas;
	/// <summary>
	/// The in-flight boat bundle request is kept in a static field so OnApplicationQuit can dispose
	/// it if the application closes mid-download.
	/// </summary>
	public static WWW download;

	public static GameObject _tutorial;
	public static GameObject _throttle;
	public static GameObject _throttleHandle;
	public static GameObject _throttleBase;
	public static GameObject _winch;
	public static GameObject _winchBase;
	public static Transform _boatCameraSpawn;

	public static GameObject _skipper;
	public static GameObject _mainsail;
	public static GameObject _radar;
	public static GameObject _dive;
	public static GameObject _timer;
	public static GameObject _cruiseShip;
	public static GameObject _caustics;

	public static GameObject _mapSignControl;
	public static GameObject _mapObjects;
	public static GameObject _mapMoverObjects;
	public static GameObject _selectBoat;
	public static Transform _hero_spawn_point;
	public static Transform _missionCollider;
	public static Transform _missionSpawner;
	public static GameObject _wakeObject;

	public static GameObject _windZoneCalm;
	public static GameObject _windZoneStorm;

	public static GameObject _parkingZone;
	public static GameObject _mission0;
	public static GameObject _mission1;
	public static GameObject _mission2;
	public static GameObject _mission3;
	/// <summary>
	/// A value of -1 means no mission is active; Awake sets this together with _inMission = false.
	/// </summary>
	public static int _missionId;
	public static bool _inMission;
	public static int _missionItems;
	public static int _missionTaskCost;
	
	public static int _bid_earnings;
	
	public static GameObject _swimmer;
	public static GameObject _swimGroup;
	
	public static Functions Functions_inst;
	public static Messages Messages_inst;
	public static PopUp PopUp_inst;
	public static FadeInOut Fader_inst;
	public static CountdownTimer Countdown_inst;
	public static BID_Property BIDProperty_inst;
	public static BID_Passenger BIDPassenger_inst;
	public static BID_Boat BIDBoat_inst;
	public static BID_Other BIDOther_inst;
	public static HUD_top HUDTop_inst;
	public static KeyPressControl KeyPress_inst;
	public static HighScore HighScore_inst;
	public static DockingMode DockingMode_inst;
	public static Properties Properties_inst;
	public static Treasure Treasure_inst;
	public static CameraPreview CameraPreview_inst;
	public static Pause Pause_inst;
	public static MapSignControl MapSignControl_inst;
	public static RainDrops RainDrops_inst;
	public static PerformanceInGame Performance_inst;
	public static TimeOfDay TimeOfDay_inst;
	public static Ranking Ranking_inst;

	public static string _player_boat;
	public static int _boat_type;
	public static Vector3 _player_position;
	public static Quaternion _player_rotation;
	public static string _player_money;
	public static string _player_missions_completed;
	public static string _player_journeys_completed;
	public static int _player_reputation;
	/// <summary>
	/// The value -999 means no countdown. Awake starts Countdown_inst only when a loaded game has
	/// any other value.
	/// </summary>
	public static int _player_time_remaining;
	public static bool _tutorial_mode;
	public static string _player_tutorial_level;
	public static int _destination_port;
	public static int _current_port;
	public static int _distanceToDestination;
	public static int _totalPorts;
	public static int _dayNum;
	public static int _captainAdvices;
	public static float _play_time;
	public static int _player_damage;
	public static int _liferings;
	public static int _cameraFilm;
	public static int _divingGear;
	public static string _touristPrefab;
	/// <summary>
	/// This is an index into _touristSpawns, with -1 meaning no tourist aboard. When it is not -1,
	/// SetBoatAsPlayer spawns _touristPrefab at that spawn point.
	/// </summary>
	public static int _touristSpawnId;

	/// <summary>
	/// StartTheGame waits, polling each frame, until this reaches zero before it fades the scene
	/// in. Awake resets it to zero before starting the area loads.
	/// </summary>
	public static int _zonesLoading;
	public static bool _disableSpawners;
	public static bool _mode_sailing;
	public static bool _mode_docking;
	public static bool _mode_port;
	public static bool _mode_photo;
	public static bool _mode_rescue;
	public static bool _mode_menu;
	public static bool _mode_cruise;
	public static bool _mode_storm;
	public static bool _mode_pirate;
	public static bool _mode_treasure;
	public static bool _mode_dive;
	public static bool _mode_preview;
	public static bool _mode_buyBoat;
	public static int _b_anchor;
	public static int _b_radar;
	public static int _b_dive;
	public static int _b_info;
	public static float _max_speed;
	public static float _drag_force;
	public static float _target_speed;
	public static float _current_speed;
	public static int _throttle_mode;

	public static Vector3 _waterPosTrack1;
	public static Vector3 _waterPosTrack2;

	public static GameObject _selectedPassenger;
	public static GameObject _tourist;
	public static GameObject _selectedDock;
	public static GameObject _selectedCameraPos;
	public static bool _nearCoast;
	public static string _current_date;

	public static int _hudTopPos;
	public static string _currentMessage;

	public static int _boat_idx;

	public static string _ownedProperties;
	public static string _increaseByTownStr;
	public static string _increaseBySimilarStr;

	/// <summary>
	/// On a new game this is drawn from UnityEngine.Random.Range(3, 8); the int overload excludes
	/// the upper bound, so it ranges from 3 to 7.
	/// </summary>
	public static int _treasureTimes;
	public static Vector3 _treasurePosition;
	public static int _treasureStoriesIndex;
	public static int _treasureMoney;
	public static Vector2 _targetTreasure;
	
	public static bool _spawnerCollided;

	public static GameObject _moneycount_snd;
	public static GameObject _collision_snd;
	public static GameObject _ding_snd;
	public static GameObject _click_snd;
	public static GameObject _zoom_snd;
	public static GameObject _port_music;
	public static GameObject _chase_music;
	public static GameObject _under_snd;
	public static GameObject _crashLow_snd;
	public static GameObject _crashSoft_snd;
	public static GameObject _crashMedium_snd;
	public static GameObject _crashHard_snd;

	/// <summary>
	/// These are parallel tables indexed by port id, from 0 to _totalPorts - 1. InitConstantArrays
	/// fills the names and map positions.
	/// </summary>
	public static string[] _ports;
	public static Vector2[] _portsPosition;
	/// <summary>
	/// On a new game, setCaptainsProperties uses each entry as a counter of captain properties
	/// placed at that port and never raises it past 10. Otherwise the array is loaded from
	/// PlayerPrefs.
	/// </summary>
	public static int[] _portsReputation;
	/// <summary>
	/// These are indexed by property type, 0 to 7. The third component of each
	/// _portsCaptainsProperties entry indexes into them, and _propertiesSimilarOwned has the same
	/// eight slots.
	/// </summary>
	public static string[] _properties;
	public static int[] _propertiesCost;
	public static int[] _propertiesRentCost;
	public static int[] _propertiesSimilarOwned;
	
	/// <summary>
	/// These are parallel lists with one entry per owned property, loaded from the saved IDs, buy
	/// price, town ID, current price and filename arrays. _ownedProperties holds _owned1.Count as a
	/// string.
	/// </summary>
	public static List<int> _owned1;
	public static List<int> _owned2;
	public static List<int> _owned3;
	public static List<int> _owned5;
	public static List<int> _owned6;
	
	/// <summary>
	/// These are parallel lists with one entry per owned boat: name, buy price, cost and type.
	/// updateTouristBoatOwned adds the starter boat on a first or new game.
	/// </summary>
	public static List<string> _boatOwned1;
	public static List<int> _boatOwned2;
	public static List<int> _boatOwned3;
	public static List<string> _boatOwned4;
	
	/// <summary>
	/// These are prefab names, and the same name can appear at several indices.
	/// </summary>
	public static string[] _boatPrefabs;
	public static string[] _touristPrefabs;
	public static string[] _npcPrefabs;
	/// <summary>
	/// This holds the captain indices 0 to 8, passed through RandFuncs.Shuffle at the end of
	/// InitConstantArrays.
	/// </summary>
	public static int[] _npcSkippers;

	/// <summary>
	/// These are UnityScript Arrays of 4 mission strings and 9 skipper strings, filled in
	/// InitConstantArrays.
	/// </summary>
	public static Array _missions;
	public static Array _captains;
	
	/// <summary>
	/// _captainsRep and _captainsProps each have one slot per captain, 9 in all. _old_captains has
	/// 10 slots, with the player's reputation in the last one.
	/// </summary>
	public static int[] _captainsRep;
	public static int[] _captainsProps;
	public static int[] _old_captains;
	public static List<int> _bidders;
	/// <summary>
	/// Each Vector3 packs (port index, captain index, property type) as floats.
	/// InitArraysFromLoaded rebuilds them from three saved int arrays.
	/// </summary>
	public static List<Vector3> _portsCaptainsProperties;
	
	/// <summary>
	/// These are filled from Types.txt by ReadBoatsIntoArray. _boatType, _boatName and _boatDescr
	/// are parallel, one entry per record. _boatTypes lists each run of equal type names once, and
	/// _boatTypesIdx gives the _boatType index where that run starts.
	/// </summary>
	public static List<string> _boatType;
	public static List<string> _boatName;
	public static List<string> _boatDescr;
	public static List<string> _boatTypes;
	public static List<int> _boatTypesIdx;
	
	/// <summary>
	/// These are the player boat's descendants named "TouristSpawn", in hierarchy order;
	/// _touristSpawnId indexes this list.
	/// </summary>
	public static List<Transform> _touristSpawns;

	/// <summary>
	/// These are animation clip names grouped by kind of spot.
	/// </summary>
	public static string[] _spotsAnimation1;
	public static string[] _spotsAnimation2;
	public static string[] _spotsAnimation3;
	public static string[] _spotsAnimation4;
	public static string[] _spotsAnimation5;
	
	/// <summary>
	/// This runs once per scene load, and its order of steps matters. The camera is chosen first so
	/// SetBoatAsPlayer can move it, _totalPorts is set before any array sized by it, and the state
	/// branch runs before scene lookups and coroutines that read the lists.
	/// </summary>
	public virtual void Awake() {
		activateCamera(StartGame._game_style);

		// The Ocean rendering switches are static and are set again on every scene load.
		Ocean.renderReflection = true;
		Ocean.renderRefraction = true;
		Ocean.renderUnderwaterRefraction = true;
		Ocean.renderUnderwater = true;
		Ocean.renderWaterDepth = true;
		Ocean.waterDirtyness = 0.02f;

		// InitConstantArrays and InitArraysFirstTime size their port arrays from this value, and
		// InitConstantArrays fills exactly 52 names and positions.
		_totalPorts = 52;
		InitConstantArrays();

		// Each lookup below only logs when the component is missing. Functions_inst is used
		// further down without a check, so the scene needs a Functions component.
		Functions_inst = FindObjectOfType(typeof(Functions)) as Functions;
		if(Functions_inst == null) Debug.Log("Functions not found");

		Messages_inst = FindObjectOfType(typeof(Messages)) as Messages;
		// Messages stays disabled until StartTheGame enables it, which happens only outside
		// tutorial mode.
		if(Messages_inst == null) Debug.Log("Messages not found");
		else Messages_inst.enabled = false;

		PopUp_inst = FindObjectOfType(typeof(PopUp)) as PopUp;
		if(PopUp_inst == null) Debug.Log("PopUp not found");

		Fader_inst = FindObjectOfType(typeof(FadeInOut)) as FadeInOut;
		// The fade-in starts here, and the matching FadeOutStart runs in StartTheGame once the
		// zones have loaded.
		if(Fader_inst == null) Debug.Log("FadeInOut not found");
		else Fader_inst.FadeInStart();

		Countdown_inst = FindObjectOfType(typeof(CountdownTimer)) as CountdownTimer;
		if(Countdown_inst == null) Debug.Log("CountdownTimer not found");

		BIDProperty_inst = FindObjectOfType(typeof(BID_Property)) as BID_Property;
		// The four bid panels start hidden by deactivating their GameObjects.
		if(BIDProperty_inst == null) Debug.Log("BID_Property not found");
		else BIDProperty_inst.gameObject.active = false;

		BIDPassenger_inst = FindObjectOfType(typeof(BID_Passenger)) as BID_Passenger;
		if(BIDPassenger_inst == null) Debug.Log("BID_Passenger not found");
		else BIDPassenger_inst.gameObject.active = false;

		BIDBoat_inst = FindObjectOfType(typeof(BID_Boat)) as BID_Boat;
		if(BIDBoat_inst == null) Debug.Log("BID_Boat not found");
		else BIDBoat_inst.gameObject.active = false;

		BIDOther_inst = FindObjectOfType(typeof(BID_Other)) as BID_Other;
		if(BIDOther_inst == null) Debug.Log("BID_Other not found");
		else BIDOther_inst.gameObject.active = false;

		HUDTop_inst = FindObjectOfType(typeof(HUD_top)) as HUD_top;
		if(HUDTop_inst == null) Debug.Log("Top HUD not found");

		KeyPress_inst = FindObjectOfType(typeof(KeyPressControl)) as KeyPressControl;
		if(KeyPress_inst == null) Debug.Log("KeyPressControl not found");

		HighScore_inst = FindObjectOfType(typeof(HighScore)) as HighScore;
		if(HighScore_inst == null) Debug.Log("HighScore not found");

		DockingMode_inst = FindObjectOfType(typeof(DockingMode)) as DockingMode;
		if(DockingMode_inst == null) Debug.Log("DockingMode not found");

		Properties_inst = FindObjectOfType(typeof(Properties)) as Properties;
		if(Properties_inst == null) Debug.Log("Properties not found");

		Treasure_inst = FindObjectOfType(typeof(Treasure)) as Treasure;
		if(Treasure_inst == null) Debug.Log("Treasure not found");

		CameraPreview_inst = FindObjectOfType(typeof(CameraPreview)) as CameraPreview;
		if(CameraPreview_inst == null) Debug.Log("CameraPreview not found");

		Pause_inst = FindObjectOfType(typeof(Pause)) as Pause;
		if(Pause_inst == null) Debug.Log("Pause not found");

		MapSignControl_inst = FindObjectOfType(typeof(MapSignControl)) as MapSignControl;
		if(MapSignControl_inst == null) Debug.Log("MapSignControl not found");

		RainDrops_inst = FindObjectOfType(typeof(RainDrops)) as RainDrops;
		if(RainDrops_inst == null) Debug.Log("RainDrops not found");

		Performance_inst = FindObjectOfType(typeof(PerformanceInGame)) as PerformanceInGame;
		if(Performance_inst == null) Debug.Log("PerformanceInGame not found");

		TimeOfDay_inst = FindObjectOfType(typeof(TimeOfDay)) as TimeOfDay;
		if(TimeOfDay_inst == null) Debug.Log("TimeOfDay not found");

		Ranking_inst = FindObjectOfType(typeof(Ranking)) as Ranking;
		if(Ranking_inst == null) Debug.Log("Ranking not found");

		_tutorial_mode = false;
		// A first run clears the saved tutorial level and turns tutorial mode on; otherwise the
		// level comes from PlayerPrefs.
		if(StartGame._firstTime) {
			_player_tutorial_level = string.Empty;

			_tutorial_mode = true;
		}
		else _player_tutorial_level = PlayerPrefs.GetString("Player Level");

		// There are three branches: back from the menu, a saved game, and a new game. The first
		// two do the same work and differ only in the log text. Setting simulate always sends
		// Awake to the new-game branch.
		if(StartGame._backFromGame && !StartGame._new_game && !this.simulate) {
			Functions_inst.GetPrefs();
			Debug.Log("SIMULATION. Back from menu");

			InitArraysFromLoaded();
			// A loaded game resumes its countdown unless the saved value is the -999 marker for no
			// timer.
			if(Simulation._player_time_remaining != -999) Countdown_inst.startTimer();
		}
		else if(!StartGame._new_game && !this.simulate) {
			Functions_inst.GetPrefs();
			Debug.Log("SIMULATION. Loaded existing game");

			InitArraysFromLoaded();
			if(Simulation._player_time_remaining != -999) Countdown_inst.startTimer();
		}
		else {
			Debug.Log("SIMULATION. New game");
			// Tutorial mode is forced on for every new game, not just the first run.
			_tutorial_mode = true;

			TimeOfDay._TimeOfDay_Hour = 10;
			TimeOfDay._weather = 0;
			Simulation._play_time = 0;
			Simulation._player_money = "4000";
			Simulation._player_reputation = 40;
			Simulation._player_damage = -547;
			Simulation._player_time_remaining = -999;

			// This is the starting pose; SetBoatAsPlayer later overrides the y value with -0.5.
			Simulation._player_position = new Vector3(-533, 0.17f, 1552);
			Simulation._player_rotation = Quaternion.Euler(0, 132, 0);
			Simulation._player_missions_completed = "0/0";
			Simulation._player_journeys_completed = "0/0";
			Simulation._divingGear = 300;
			Simulation._liferings = 15;
			Simulation._cameraFilm = 18;
			CountdownTimer._Timer_text = string.Empty;

			// InstantiateBoatAsPlayer uses this name as the asset bundle file name.
			Simulation._player_boat = StartGame.str_startBoat;
			Simulation._boat_type = 0;
			Simulation._throttle_mode = 0;

			Simulation._dayNum = 1;
			// The -1 values mark that there is no current port, destination, treasure story,
			// tourist or chosen camera. A _cameraIndex of -1 makes SetBoatAsPlayer select camera
			// 3.
			Simulation._current_port = -1;
			Simulation._destination_port = -1;
			Simulation._treasureStoriesIndex = -1;
			Simulation._touristSpawnId = -1;
			Simulation._touristPrefab = string.Empty;
			Simulation._cameraIndex = -1;
			Simulation._captainAdvices = 20;
			Simulation._currentMessage = string.Empty;
			Simulation._bid_earnings = 0;
			Simulation._b_anchor = 0;
			_missionItems = 0;
			_missionTaskCost = 0;
			_treasureTimes = UnityEngine.Random.Range(3, 8);

			// This must come after _player_reputation is set to 40, because InitArraysFirstTime
			// copies it into _old_captains[9].
			InitArraysFirstTime();			
		}

		// Runtime state is reset on every branch, leaving only sailing mode on and no selection,
		// mission, swimmer or tourist object.
		_zonesLoading = 0;
		_disableSpawners = false;
		_mode_sailing = true;
		_mode_port = false;
		_mode_docking = false;
		_mode_menu = false;
		_mode_cruise = false;
		_mode_rescue = false;
		_mode_storm = false;
		_mode_dive = false;
		_mode_preview = false;
		_mode_photo = false;
		_mode_pirate = false;
		_mode_treasure = false;
		_mode_buyBoat = false;
		_b_radar = 0;
		_b_dive = 0;
		_b_info = 0;
		_target_speed = 0;
		_current_speed = 0;
		
		_selectedDock = null;
		_selectedCameraPos = null;
		_selectedPassenger = null;
		_tourist = null;
		
		_nearCoast = true;
		_distanceToDestination = -1;
		
		_hudTopPos = 16;
		
		_treasurePosition = Vector3.zero;

		_swimmer = null;
		_missionId = -1;
		_inMission = false;
		
		_boat_idx = 1;

		// Find and FindWithTag return only active objects, so these must be active when Awake
		// runs. Several are deactivated right after being cached, and later code reaches them
		// through these fields.
		_water = GameObject.FindWithTag("Water");
		if(_water == null) Debug.Log("Ocean not found");
		
		_tutorial = GameObject.Find("Tutorial");
		if(_tutorial == null) Debug.Log("Tutorial not found");
		else _tutorial.active = false;
		
		_winch = GameObject.FindWithTag("Winch");
		if(_winch == null) Debug.Log("Winch not found");

		_winchBase = GameObject.Find("Winch-Base");
		if(_winchBase == null) Debug.Log("WinchBase not found");

		_throttleHandle = GameObject.FindWithTag("Throttle-Handle");
		if(_throttleHandle == null) Debug.Log("Throttle-Handle not found");

		_throttleBase = GameObject.FindWithTag("Throttle-Base");
		if(_throttleBase == null) Debug.Log("Throttle-Base not found");

		_throttle = GameObject.FindWithTag("Throttle");
		if(_throttle == null) Debug.Log("Throttle not found");

		_cameraMap = GameObject.Find("CameraMap");
		if(_cameraMap == null) Debug.Log("Camera Map not found");
		
		_cameraStats = GameObject.Find("CameraStats");
		if(_cameraStats == null) Debug.Log("Camera Stats not found");
		else _cameraStats.active = false;
		
		_cruiseShip = GameObject.FindWithTag("CruiseShip");
		if(_cruiseShip == null) Debug.Log("Cruise Ship not found");

		_mapSignControl = GameObject.FindWithTag("MapSignControl");
		if(_mapSignControl == null) Debug.Log("MapSignControl not found");
		
		_mapObjects = GameObject.FindWithTag("Map");
		if(_mapObjects) {
			// SetActiveRecursively(false) also deactivates every child, so the map stays hidden
			// until it is reactivated.
			_mapObjects.SetActiveRecursively(false);
		}
		else Debug.Log("@Map not found");

		_mapMoverObjects = GameObject.FindWithTag("Mover");
		if(_mapMoverObjects) {
			_mapMoverObjects.SetActiveRecursively(false);
		}
		else Debug.Log("@Map-Mover not found");

		_wakeObject = GameObject.FindWithTag("Wake1");
		if(_wakeObject == null) Debug.Log("BoatWake not found");

		_selectBoat = GameObject.FindWithTag("SelectBoat");
		if(_selectBoat) {
			_selectBoat.SetActiveRecursively(false);
		}
		else Debug.Log("@BOAT SELECTION not found");

		_timer = GameObject.FindWithTag("Timer");
		if(_timer == null) Debug.Log("Timer not found");

		_radar = GameObject.FindWithTag("Radar");
		if(_radar) _radar.active = false;
		else Debug.Log("Radar not found");

		_dive = GameObject.FindWithTag("Dive");
		if(_dive) _dive.active = false;
		else Debug.Log("Dive not found");

		_windZoneCalm = GameObject.FindWithTag("WindZoneCalm");
		// The calm wind zone starts active and the storm zone starts inactive, matching
		// _mode_storm = false.
		if(_windZoneCalm) _windZoneCalm.active = true;
		else Debug.Log("WindZoneCalm not found");
		
		_windZoneStorm = GameObject.FindWithTag("WindZoneStorm");
		if(_windZoneStorm) _windZoneStorm.active = false;
		else Debug.Log("WindZoneStorm not found");

		_parkingZone = GameObject.FindWithTag("ParkingZone");
		if(_parkingZone == null) Debug.Log("ParkingZone not found");

		_caustics = GameObject.FindWithTag("Caustics");
		if(_caustics) _caustics.active = false;
		else Debug.Log("Caustics not found");

		_swimGroup = GameObject.FindWithTag("SwimGroup");

		_mission0 = GameObject.FindWithTag("Mission0");
		if(_mission0) _mission0.active = false;
		else Debug.Log("_mission0 not found");

		_mission1 = GameObject.FindWithTag("Mission1");
		if(_mission1) _mission1.active = false;
		else Debug.Log("_mission1 not found");

		_mission2 = GameObject.FindWithTag("Mission2");
		if(_mission2) _mission2.active = false;
		else Debug.Log("_mission2 not found");

		_mission3 = GameObject.FindWithTag("Mission3");
		if(_mission3) _mission3.active = false;
		else Debug.Log("_mission3 not found");

		// Every MissionController found has its mission id reset to -1, matching _missionId = -1.
		MissionController[] mc = FindObjectsOfType(typeof(MissionController)) as MissionController[];
		foreach(MissionController m in mc) m.mission_id = -1;

		_moneycount_snd = GameObject.Find("Sound-MoneyCount");
		if(_moneycount_snd == null) Debug.Log("Sound-MoneyCount not found");

		_collision_snd = GameObject.Find("Sound-Collision");
		if(_collision_snd == null) Debug.Log("Sound-Collision not found");

		_ding_snd = GameObject.Find("Sound-Ding");
		if(_ding_snd == null) Debug.Log("Sound-Ding not found");

		_click_snd = GameObject.Find("Sound-Click");
		if(_click_snd == null) Debug.Log("Sound-Click not found");

		_zoom_snd = GameObject.Find("Sound-Zoom");
		if(_zoom_snd == null) Debug.Log("Sound-Zoom not found");

		_crashLow_snd = GameObject.Find("Sound-CrashLow");
		if(_crashLow_snd == null) Debug.Log("Sound-CrashLow not found");

		_crashSoft_snd = GameObject.Find("Sound-CrashSoft");
		if(_crashSoft_snd == null) Debug.Log("Sound-CrashSoft not found");

		_crashMedium_snd = GameObject.Find("Sound-CrashMedium");
		if(_crashMedium_snd == null) Debug.Log("Sound-CrashMedium not found");

		_crashHard_snd = GameObject.Find("Sound-CrashHard");
		if(_crashHard_snd == null) Debug.Log("Sound-CrashHard not found");

		_port_music = GameObject.Find("Music-Port");
		if(_port_music == null) Debug.Log("Music-Port not found");

		_chase_music = GameObject.Find("Music-Chase");
		if(_chase_music == null) Debug.Log("Music-Chase not found");

		_under_snd = GameObject.Find("Sound-Underwater");
		if(_under_snd == null) Debug.Log("Sound-Underwater not found");

		// StartCoroutine runs the coroutine's body up to its first yield right away.
		// ReadBoatsIntoArray therefore has already set boat_typesWWW when updateTouristBoatOwned
		// first checks it.
		StartCoroutine(ReadBoatsIntoArray());

		// Normally the player's boat is downloaded, but in simulate mode the scene's "Boat" object
		// is used. It gets its own pose, which SetBoatAsPlayer does not reapply while simulate is
		// true.
		if(!simulate) StartCoroutine(InstantiateBoatAsPlayer());
		else {
			_boat = GameObject.FindWithTag("Boat");
			if(_boat == null) Debug.Log("Boat not found");
			
			SetBoatAsPlayer(_boat, _boat.transform.position, _boat.transform.rotation);
		}

		StartCoroutine(updateTouristBoatOwned());

		// The area loads run as coroutines on Functions_inst. StartTheGame holds back the fade-out
		// until _zonesLoading returns to zero.
		Functions_inst.StartCoroutine(Functions_inst.loadArea("MISSIONAREAS"));
		Functions_inst.StartCoroutine(Functions_inst.loadArea("PIRATEAREAS"));
		Functions_inst.StartCoroutine(Functions_inst.loadArea("SERVICEAREAS"));
		Functions_inst.StartCoroutine(Functions_inst.loadArea("NPCAREAS"));
		
		// Unity frees assets that nothing references any more.
		Resources.UnloadUnusedAssets();
		Functions_inst.setControls();

		StartCoroutine(StartTheGame());
	}
	
	/// <summary>
	/// This waits two seconds, then checks each frame until _zonesLoading is zero before revealing
	/// the scene.
	/// </summary>
	public virtual IEnumerator StartTheGame() {
		yield return new WaitForSeconds(2);
		
		while(_zonesLoading != 0) yield return null;

		// Clearing these flags means a later Awake treats the session as neither first-time nor
		// back-from-menu unless they are set again.
		StartGame._firstTime = false;
		StartGame._backFromGame = false;
		TimeOfDay_inst.SetLightMapsAtLoad();
		
		Fader_inst.StartCoroutine(Fader_inst.FadeOutStart());
		// Tutorial mode waits two more seconds and shows the tutorial, leaving Messages disabled.
		// Otherwise Messages, disabled in Awake, is turned back on.
		if(_tutorial_mode) {
			yield return new WaitForSeconds(2);
			_tutorial.active = true;
		}
		else Messages_inst.enabled = true;
	}
	
	/// <summary>
	/// This rebuilds the save-backed tables from PlayerPrefsX arrays. Each list is recreated first,
	/// so nothing from an earlier scene load carries over.
	/// </summary>
	public virtual void InitArraysFromLoaded() {
		_portsReputation = PlayerPrefsX.GetIntArray("Towns Reputation");

		_owned1 = new List<int>();
		_owned2 = new List<int>();
		_owned3 = new List<int>();
		_owned5 = new List<int>();
		_owned6 = new List<int>();

		_ownedProperties = "0";

		// Each parallel list is filled from its own saved array, so their entries line up only
		// when the saved arrays were written with equal lengths.
		int[] a = PlayerPrefsX.GetIntArray("Own Property IDs");
		for(int i=0; i<a.Length; i++) _owned1.Add(a[i]);
		a = PlayerPrefsX.GetIntArray("Own Property Buy Price");
		for(int i=0; i<a.Length; i++) _owned2.Add(a[i]);
		a = PlayerPrefsX.GetIntArray("Own Property Town ID");
		for(int i=0; i<a.Length; i++) _owned3.Add(a[i]);
		a = PlayerPrefsX.GetIntArray("Own Property Current Price");
		for(int i=0; i<a.Length; i++) _owned5.Add(a[i]);
		a = PlayerPrefsX.GetIntArray("Own Property Filename");
		for(int i=0; i<a.Length; i++) _owned6.Add(a[i]);

		_ownedProperties = _owned1.Count.ToString();

		_propertiesSimilarOwned = PlayerPrefsX.GetIntArray("Properties Similar");
		
		_boatOwned1 = new List<string>();
		_boatOwned2 = new List<int>();
		_boatOwned3 = new List<int>();
		_boatOwned4 = new List<string>();
		
		string[] s = PlayerPrefsX.GetStringArray("Own Boat Name");
		for(int i=0; i<s.Length; i++) _boatOwned1.Add(s[i]);
		a = PlayerPrefsX.GetIntArray("Own Boat Buy Price");
		for(int i=0; i<a.Length; i++) _boatOwned2.Add(a[i]);
		a = PlayerPrefsX.GetIntArray("Own Boat Cost");
		for(int i=0; i<a.Length; i++) _boatOwned3.Add(a[i]);
		s = PlayerPrefsX.GetStringArray("Own Boat Type");
		for(int i=0; i<s.Length; i++) _boatOwned4.Add(s[i]);

		// _old_captains is read back as saved, so its length follows whatever array was stored
		// under that key.
		_captainsRep = PlayerPrefsX.GetIntArray("Captains Reputation");
		_captainsProps = PlayerPrefsX.GetIntArray("Captains Properties");
		_old_captains = PlayerPrefsX.GetIntArray("Captains Ranking");
		
		_portsCaptainsProperties = new List<Vector3>();
		int[] a1 = PlayerPrefsX.GetIntArray("Captains-Ports");
		int[] a2 = PlayerPrefsX.GetIntArray("Captains-Captains");
		int[] a3 = PlayerPrefsX.GetIntArray("Captains-ids");
		// The loop runs over the length of a1 and indexes a2 and a3 with the same i, so those
		// saved arrays must be at least as long as a1.
		for(int i=0; i<a1.Length; i++) _portsCaptainsProperties.Add(new Vector3(a1[i], a2[i], a3[i]));
	}

	/// <summary>
	/// This seeds a new game. It needs _properties from InitConstantArrays and _player_reputation
	/// to be set, and it must allocate _captainsProps, _portsCaptainsProperties and
	/// _portsReputation before any setCaptainsProperties call.
	/// </summary>
	public virtual void InitArraysFirstTime() {
		_owned1 = new List<int>();
		_owned2 = new List<int>();
		_owned3 = new List<int>();
		_owned5 = new List<int>();
		_owned6 = new List<int>();

		_ownedProperties = "0";
		// There are eight counters, one per entry of _properties.
		_propertiesSimilarOwned = new int[8];

		_propertiesSimilarOwned[0] = 0;
		_propertiesSimilarOwned[1] = 0;
		_propertiesSimilarOwned[2] = 0;
		_propertiesSimilarOwned[3] = 0;
		_propertiesSimilarOwned[4] = 0;
		_propertiesSimilarOwned[5] = 0;
		_propertiesSimilarOwned[6] = 0;
		_propertiesSimilarOwned[7] = 0;

		_boatOwned1 = new List<string>();
		_boatOwned2 = new List<int>();
		_boatOwned3 = new List<int>();
		_boatOwned4 = new List<string>();

		_captainsRep = new int[9];
		// The int overload of Random.Range excludes its upper bound, so each captain's reputation
		// lands between 60 and 380.
		_captainsRep[0] = UnityEngine.Random.Range(60, 381);
		_captainsRep[1] = UnityEngine.Random.Range(60, 381);
		_captainsRep[2] = UnityEngine.Random.Range(60, 381);
		_captainsRep[3] = UnityEngine.Random.Range(60, 381);
		_captainsRep[4] = UnityEngine.Random.Range(60, 381);
		_captainsRep[5] = UnityEngine.Random.Range(60, 381);
		_captainsRep[6] = UnityEngine.Random.Range(60, 381);
		_captainsRep[7] = UnityEngine.Random.Range(60, 381);
		_captainsRep[8] = UnityEngine.Random.Range(60, 381);

		// Indices 0 to 8 copy the captains' reputations, and index 9 holds the player's, which is
		// 40 on a new game.
		_old_captains = new int[10];
		for(int i=0; i<_captainsRep.Length; i++) _old_captains[i] = _captainsRep[i];
		_old_captains[9] = _player_reputation;

		_captainsProps = new int[9];

		_portsCaptainsProperties = new List<Vector3>();

		// Every port counter starts at zero, because setCaptainsProperties uses these as per-port
		// property counts capped at 10.
		_portsReputation = new int[_totalPorts];
		for(int i=0; i<_portsReputation.Length; i++) _portsReputation[i] = 0;
		setCaptainsProperties(0, _captainsRep[0]);
		setCaptainsProperties(1, _captainsRep[1]);
		setCaptainsProperties(2, _captainsRep[2]);
		setCaptainsProperties(3, _captainsRep[3]);
		setCaptainsProperties(4, _captainsRep[4]);
		setCaptainsProperties(5, _captainsRep[5]);
		setCaptainsProperties(6, _captainsRep[6]);
		setCaptainsProperties(7, _captainsRep[7]);
		setCaptainsProperties(8, _captainsRep[8]);
	}
	
	/// <summary>
	/// This builds the fixed tables that don't depend on the save. Awake calls it before either
	/// state branch because setCaptainsProperties reads _properties.Length.
	/// </summary>
	public virtual void InitConstantArrays() {
		_ports = new string[_totalPorts];
		_ports[0] = StartGame.str_port0;
		_ports[1] = StartGame.str_port1;
		_ports[2] = StartGame.str_port2;
		_ports[3] = StartGame.str_port3;
		_ports[4] = StartGame.str_port4;
		_ports[5] = StartGame.str_port5;
		_ports[6] = StartGame.str_port6;
		_ports[7] = StartGame.str_port7;
		_ports[8] = StartGame.str_port8;
		_ports[9] = StartGame.str_port9;
		_ports[10] = StartGame.str_port10;
		_ports[11] = StartGame.str_port11;
		_ports[12] = StartGame.str_port12;
		_ports[13] = StartGame.str_port13;
		_ports[14] = StartGame.str_port14;
		_ports[15] = StartGame.str_port15;
		_ports[16] = StartGame.str_port16;
		_ports[17] = StartGame.str_port17;
		_ports[18] = StartGame.str_port18;
		_ports[19] = StartGame.str_port19;
		_ports[20] = StartGame.str_port20;
		_ports[21] = StartGame.str_port21;
		_ports[22] = StartGame.str_port22;
		_ports[23] = StartGame.str_port23;
		_ports[24] = StartGame.str_port24;
		_ports[25] = StartGame.str_port25;
		_ports[26] = StartGame.str_port26;
		_ports[27] = StartGame.str_port27;
		_ports[28] = StartGame.str_port28;
		_ports[29] = StartGame.str_port29;
		_ports[30] = StartGame.str_port30;
		_ports[31] = StartGame.str_port31;
		_ports[32] = StartGame.str_port32;
		_ports[33] = StartGame.str_port33;
		_ports[34] = StartGame.str_port34;
		_ports[35] = StartGame.str_port35;
		_ports[36] = StartGame.str_port36;
		_ports[37] = StartGame.str_port37;
		_ports[38] = StartGame.str_port38;
		_ports[39] = StartGame.str_port39;
		_ports[40] = StartGame.str_port40;
		_ports[41] = StartGame.str_port41;
		_ports[42] = StartGame.str_port42;
		_ports[43] = StartGame.str_port43;
		_ports[44] = StartGame.str_port44;
		_ports[45] = StartGame.str_port45;
		_ports[46] = StartGame.str_port46;
		_ports[47] = StartGame.str_port47;
		_ports[48] = StartGame.str_port48;
		_ports[49] = StartGame.str_port49;
		_ports[50] = StartGame.str_port50;
		_ports[51] = StartGame.str_port51;
		// These are map positions for each port, using the same index as _ports.
		_portsPosition = new Vector2[_totalPorts];
		_portsPosition[0] = new Vector2(893, 486);
		_portsPosition[1] = new Vector2(604, 909);
		_portsPosition[2] = new Vector2(1482, 1449);
		_portsPosition[3] = new Vector2(1583, 359);
		_portsPosition[4] = new Vector2(815, 1348);
		_portsPosition[5] = new Vector2(1275, 771);
		_portsPosition[6] = new Vector2(95, 1382);
		_portsPosition[7] = new Vector2(-2006, 2983);
		_portsPosition[8] = new Vector2(-1393, 2735);
		_portsPosition[9] = new Vector2(-1869, 2384);
		_portsPosition[10] = new Vector2(-1211, 2438);
		_portsPosition[11] = new Vector2(-1260, 3542);
		_portsPosition[12] = new Vector2(479, 2850);
		_portsPosition[13] = new Vector2(1176, 2467);
		_portsPosition[14] = new Vector2(1375, 2549);
		_portsPosition[15] = new Vector2(1450, 3122);
		_portsPosition[16] = new Vector2(920, 3357);
		_portsPosition[17] = new Vector2(1400, 3713);
		_portsPosition[18] = new Vector2(2537, 2288);
		_portsPosition[19] = new Vector2(2899, 2262);
		_portsPosition[20] = new Vector2(3056, 2809);
		_portsPosition[21] = new Vector2(3318, 2588);
		_portsPosition[22] = new Vector2(2651, 3441);
		_portsPosition[23] = new Vector2(-1330, 515);
		_portsPosition[24] = new Vector2(-970, 637);
		_portsPosition[25] = new Vector2(-670, 1355);
		_portsPosition[26] = new Vector2(-1333, 1320);
		_portsPosition[27] = new Vector2(-1054, 1684);
		_portsPosition[28] = new Vector2(-1807, 1195);
		_portsPosition[29] = new Vector2(2620, 1768);
		_portsPosition[30] = new Vector2(3265, 1793);
		_portsPosition[31] = new Vector2(2640, 1284);
		_portsPosition[32] = new Vector2(3258, 1327);
		_portsPosition[33] = new Vector2(3645, 927);
		_portsPosition[34] = new Vector2(2862, 811);
		_portsPosition[35] = new Vector2(2612, -308);
		_portsPosition[36] = new Vector2(2375, -425);
		_portsPosition[37] = new Vector2(2722, -843);
		_portsPosition[38] = new Vector2(2781, -1448);
		_portsPosition[39] = new Vector2(2234, -1006);
		_portsPosition[40] = new Vector2(2188, -647);
		_portsPosition[41] = new Vector2(1771, -937);
		_portsPosition[42] = new Vector2(1415, -419);
		_portsPosition[43] = new Vector2(770, -852);
		_portsPosition[44] = new Vector2(557, -315);
		_portsPosition[45] = new Vector2(-1505, -374);
		_portsPosition[46] = new Vector2(-1653, -1279);
		_portsPosition[47] = new Vector2(-1441, -891);
		_portsPosition[48] = new Vector2(-518, -1148);
		_portsPosition[49] = new Vector2(-333, -295);
		_portsPosition[50] = new Vector2(-712, 93);
		_portsPosition[51] = new Vector2(2440, 127);

		// A UnityScript Array is given its length first and then filled by index.
		_missions = new Array();
		_missions.length = 4;
		_missions[0] = StartGame.str_Mission0;
		_missions[1] = StartGame.str_Mission1;
		_missions[2] = StartGame.str_Mission2;
		_missions[3] = StartGame.str_Mission3;

		_captains = new Array();
		_captains.length = 9;
		_captains[0] = StartGame.str_Skipper0;
		_captains[1] = StartGame.str_Skipper1;
		_captains[2] = StartGame.str_Skipper2;
		_captains[3] = StartGame.str_Skipper3;
		_captains[4] = StartGame.str_Skipper4;
		_captains[5] = StartGame.str_Skipper5;
		_captains[6] = StartGame.str_Skipper6;
		_captains[7] = StartGame.str_Skipper7;
		_captains[8] = StartGame.str_Skipper8;

		_bidders = new List<int>();

		_properties = new string[8];
		_properties[0] = StartGame.str_PropertyType0;
		_properties[1] = StartGame.str_PropertyType1;
		_properties[2] = StartGame.str_PropertyType2;
		_properties[3] = StartGame.str_PropertyType3;
		_properties[4] = StartGame.str_PropertyType4;
		_properties[5] = StartGame.str_PropertyType5;
		_properties[6] = StartGame.str_PropertyType6;
		_properties[7] = StartGame.str_PropertyType7;

		// Purchase and rent amounts follow the same index as _properties.
		_propertiesCost = new int[8];
		_propertiesCost[0] = 11000;
		_propertiesCost[1] = 8500;
		_propertiesCost[2] = 3300;
		_propertiesCost[3] = 2900;
		_propertiesCost[4] = 2400;
		_propertiesCost[5] = 1900;
		_propertiesCost[6] = 1400;
		_propertiesCost[7] = 200;

		_propertiesRentCost = new int[8];
		_propertiesRentCost[0] = 300;
		_propertiesRentCost[1] = 205;
		_propertiesRentCost[2] = 160;
		_propertiesRentCost[3] = 130;
		_propertiesRentCost[4] = 110;
		_propertiesRentCost[5] = 90;
		_propertiesRentCost[6] = 50;
		_propertiesRentCost[7] = 20;

		_spotsAnimation1 = new string[2];
		_spotsAnimation1[0] = "SitBench1";
		_spotsAnimation1[1] = "SitBench2";
		_spotsAnimation2 = new string[3];
		_spotsAnimation2[0] = "SunBed1";
		_spotsAnimation2[1] = "SunBed2";
		_spotsAnimation2[2] = "SitYacht1";
		_spotsAnimation3 = new string[4];
		_spotsAnimation3[0] = "Stand1";
		_spotsAnimation3[1] = "Stand2";
		_spotsAnimation3[2] = "Stand3";
		_spotsAnimation3[3] = "Stand4";
		_spotsAnimation4 = new string[2];
		_spotsAnimation4[0] = "Walk1";
		_spotsAnimation4[1] = "Walk2";
		_spotsAnimation5 = new string[4];
		_spotsAnimation5[0] = "Dance1";
		_spotsAnimation5[1] = "Dance2";
		_spotsAnimation5[2] = "Dance3";
		_spotsAnimation5[3] = "Dance4";
		
		_touristPrefabs = new string[13];
		_touristPrefabs[0] = "NPCMan1A";
		_touristPrefabs[1] = "NPCMan1B";
		_touristPrefabs[2] = "NPCMan2A";
		_touristPrefabs[3] = "NPCMan2B";
		_touristPrefabs[4] = "NPCMan3A";
		_touristPrefabs[5] = "NPCMan3B";
		_touristPrefabs[6] = "NPCWoman1A";
		_touristPrefabs[7] = "NPCWoman1B";
		_touristPrefabs[8] = "NPCWoman2A";
		_touristPrefabs[9] = "NPCWoman2B";
		_touristPrefabs[10] = "NPCWoman3A";
		_touristPrefabs[11] = "NPCWoman3B";
		_touristPrefabs[12] = "NPCWoman3C";

		_boatPrefabs = new string[16];
		_boatPrefabs[0] = "NPC4-Yacht";
		_boatPrefabs[1] = "NPC-TropicBoat2";
		_boatPrefabs[2] = "NPC-Sailboat2";
		_boatPrefabs[3] = "NPC2-Yacht";
		_boatPrefabs[4] = "NPC-Powerboat2";
		_boatPrefabs[5] = "NPC-TropicBoat1";
		_boatPrefabs[6] = "NPC1-TouristBoat";
		_boatPrefabs[7] = "NPC-Sailboat3";
		_boatPrefabs[8] = "NPC1-Yacht";
		_boatPrefabs[9] = "NPC3-Yacht";
		_boatPrefabs[10] = "NPC-Sailboat3";
		_boatPrefabs[11] = "NPC-TropicBoat3";
		_boatPrefabs[12] = "NPC-Powerboat1";
		_boatPrefabs[13] = "NPC1-TouristBoat";
		_boatPrefabs[14] = "NPC-Sailboat1";
		_boatPrefabs[15] = "NPC-Powerboat2";

		_npcPrefabs = new string[17];
		_npcPrefabs[0] = "NPC4-Yacht";
		_npcPrefabs[1] = "NPC-Sailboat1";
		_npcPrefabs[2] = "NPC-Sailboat2";
		_npcPrefabs[3] = "NPC2-Yacht";
		_npcPrefabs[4] = "NPC2-Yacht";
		_npcPrefabs[5] = "NPC-Sailboat3";
		_npcPrefabs[6] = "NPC1-Yacht";
		_npcPrefabs[7] = "NPC3-Yacht";
		_npcPrefabs[8] = "NPC-Sailboat3";
		_npcPrefabs[9] = "NPC-TropicBoat3";
		_npcPrefabs[10] = "NPC1-TouristBoat";
		_npcPrefabs[11] = "NPC-TropicBoat1";
		_npcPrefabs[12] = "NPC2-TouristBoat";
		_npcPrefabs[13] = "NPC-TropicBoat2";
		_npcPrefabs[14] = "NPC-TropicBoat3";
		_npcPrefabs[15] = "NPC1-TouristBoat";
		_npcPrefabs[16] = "NPC-TropicBoat1";

		// This starts as the captain indices 0 to 8 in order, before RandFuncs.Shuffle is applied
		// to it.
		_npcSkippers = new int[9];
		_npcSkippers[0] = 0;
		_npcSkippers[1] = 1;
		_npcSkippers[2] = 2;
		_npcSkippers[3] = 3;
		_npcSkippers[4] = 4;
		_npcSkippers[5] = 5;
		_npcSkippers[6] = 6;
		_npcSkippers[7] = 7;
		_npcSkippers[8] = 8;
		RandFuncs.Shuffle(_npcSkippers);
	}
	
	/// <summary>
	/// This finds the camera tagged MainCamera and its five style children. It activates only the
	/// child that matches game_style and stores that child's Camera in _camera_inner. A value
	/// outside 0 to 4 changes no child and leaves _camera_inner as it was.
	/// </summary>
	public static void activateCamera(int game_style) {
		_camera = GameObject.FindWithTag("MainCamera");
		if(_camera == null) Debug.Log("Camera not found");
		GameObject defaultstyle = _camera.transform.Find("Camera-DEFAULT").gameObject;
		if(defaultstyle == null) Debug.Log("Camera-DEFAULT not found as child of _camera");
		GameObject tropicstyle = _camera.transform.Find("Camera-TROPIC").gameObject;
		if(tropicstyle == null) Debug.Log("Camera-TROPIC not found as child of _camera");
		GameObject cinematicstyle = _camera.transform.Find("Camera-CINEMATIC").gameObject;
		if(cinematicstyle == null) Debug.Log("Camera-CINEMATIC not found as child of _camera");
		GameObject oldstyle = _camera.transform.Find("Camera-OLDSTYLE").gameObject;
		if(oldstyle == null) Debug.Log("Camera-OLDSTYLE not found as child of _camera");
		GameObject underwaterstyle = _camera.transform.Find("Camera-UNDERWATER").gameObject;
		if(underwaterstyle == null) Debug.Log("Camera-UNDERWATER not found as child of _camera");

		// The styles map as 0 default, 1 tropic, 2 cinematic, 3 old style and 4 underwater.
		if(game_style == 0) {
			defaultstyle.active = true;
			tropicstyle.active = false;
			cinematicstyle.active = false;
			oldstyle.active = false;
			underwaterstyle.active = false;
			_camera_inner = defaultstyle.camera;
		}
		else if(game_style == 1) {
			defaultstyle.active = false;
			tropicstyle.active = true;
			cinematicstyle.active = false;
			oldstyle.active = false;
			underwaterstyle.active = false;
			_camera_inner = tropicstyle.camera;
		}
		else if(game_style == 2) {
			defaultstyle.active = false;
			tropicstyle.active = false;
			cinematicstyle.active = true;
			oldstyle.active = false;
			underwaterstyle.active = false;
			_camera_inner = cinematicstyle.camera;
		}
		else if(game_style == 3) {
			defaultstyle.active = false;
			tropicstyle.active = false;
			cinematicstyle.active = false;
			oldstyle.active = true;
			underwaterstyle.active = false;
			_camera_inner = oldstyle.camera;
		}
		else if(game_style == 4) {
			defaultstyle.active = false;
			tropicstyle.active = false;
			cinematicstyle.active = false;
			oldstyle.active = false;
			underwaterstyle.active = true;
			_camera_inner = underwaterstyle.camera;
		}
	}

	/// <summary>
	/// This downloads GetBaseUrl() + _player_boat + ".assetbundle" and waits for it. On a download
	/// error or a missing main asset it logs and stops, so no player boat is created and
	/// SetBoatAsPlayer is not called.
	/// </summary>
	public virtual IEnumerator InstantiateBoatAsPlayer() {
		string fullUrl = Functions_inst.GetBaseUrl() + _player_boat + ".assetbundle";
		download = new WWW(fullUrl);
		yield return download;
		if(download.error != null) {
			Debug.LogError(download.error);
			download.Dispose();
			download = null;
			yield break;
		}

		// The bundle stays loaded in _currentBoatBundle after the WWW is disposed, and
		// OnApplicationQuit unloads it.
		_currentBoatBundle = download.assetBundle;
		download.Dispose();
		download = null;

		if(_currentBoatBundle != null) {
			GameObject go = _currentBoatBundle.mainAsset as GameObject;
			// The boat is created at the saved or new-game pose, and _boat is set here before
			// SetBoatAsPlayer, which parents the skipper to _boat.
			if(go != null) _boat = Instantiate(go, _player_position, _player_rotation) as GameObject;
			else {
				Debug.Log("Couldnt load mainAsset");
				yield break;
			}
		}
		else {
			Debug.Log("Couldnt load resource");
			_currentBoatBundle = null;
			yield break;
		}

		SetBoatAsPlayer(_boat, _player_position, _player_rotation);
	}

	/// <summary>
	/// This turns an instantiated boat into the player's boat. It sets the tag and layer, enables
	/// control components, adds the skipper and any saved tourist, records the camera spawn, places
	/// the boat and aims the camera. It parents the skipper to _boat rather than the parameter, so
	/// callers must set _boat to the same object first, as both callers do.
	/// </summary>
	public virtual void SetBoatAsPlayer(GameObject boat, Vector3 pos, Quaternion rot) {
		boat.tag = "Boat";
		boat.layer = 8;
		boat.GetComponent<BoatValues>().enabled = true;
		// _boat_type is read from the boat's own BoatValues, and every sailboat check below
		// depends on it.
		_boat_type = boat.GetComponent<BoatValues>().boatType;
		
		boat.GetComponent<MoveBoat>().enabled = true;
		if(_boat_type == BoatType.SAILBOAT) {
			boat.GetComponent<Sailboat>().enabled = true;
			boat.GetComponent<Navigate>().enabled = true;
		}
		boat.GetComponent<BobbingBoat>().enabled = false;
		boat.GetComponent<SelfRotate>().enabled = false;
		boat.GetComponent<Map>().enabled = false;
		
		// Buy-boat mode undoes the driving setup: the boat only bobs, physics is made kinematic
		// and the wake is hidden.
		if(_mode_buyBoat) {
			boat.GetComponent<MoveBoat>().enabled = false;
			boat.GetComponent<BobbingBoat>().enabled = true;
			boat.rigidbody.isKinematic = true;
			_wakeObject.SetActiveRecursively(false);
		}

		_hero_spawn_point = boat.transform.Find("HeroSpawn").transform;
		if(_hero_spawn_point == null) Debug.Log("HeroSpawn Point not found");
		// StartGame._player_hero equal to 1 spawns the male hero, and any other value spawns the
		// female hero, at the HeroSpawn child's pose.
		if(StartGame._player_hero == 1) _skipper = Instantiate(Resources.Load("hero/maleHero"), _hero_spawn_point.position, _hero_spawn_point.rotation) as GameObject;
		else _skipper = Instantiate(Resources.Load("hero/femaleHero"), _hero_spawn_point.position, _hero_spawn_point.rotation) as GameObject;
		_skipper.transform.parent = _boat.transform;
		_skipper.tag = "skipper";
		// The skipper and all its children go on the "MyBoat" layer, and the tourist below gets
		// the same treatment.
		Functions_inst.SetLayerRecursively(_skipper, LayerMask.NameToLayer("MyBoat"));		
		_skipper.GetComponent<HeroAnimation>().enabled = true;
		_skipper.GetComponent<HeroDiving>().enabled = false;

		_touristSpawns = new List<Transform>();
		// GetComponentsInChildren includes the boat itself and returns hierarchy order. A saved
		// _touristSpawnId therefore points at the same spawn only if the boat prefab's hierarchy
		// is unchanged.
		Transform[] transforms = boat.transform.GetComponentsInChildren<Transform>();
		foreach(Transform t in transforms) if(t.gameObject.name == "TouristSpawn") _touristSpawns.Add(t);

		// This restores a tourist who was aboard. It loads "Characters/" + _touristPrefab,
		// instantiates that prefab's "Tourist" child at the chosen spawn, and plays the clip named
		// by the spawn's TouristAnimation.animId.
		if(_touristSpawnId != -1) {
			GameObject go = Resources.Load("Characters/" + _touristPrefab) as GameObject;
			Transform t = go.transform.Find("Tourist");
			_tourist = Instantiate(t.gameObject, _touristSpawns[_touristSpawnId].position, _touristSpawns[_touristSpawnId].rotation) as GameObject;
			string sAnim = _touristSpawns[_touristSpawnId].GetComponent<TouristAnimation>().animId;
			_tourist.transform.parent = boat.transform;
			Functions_inst.SetLayerRecursively(_tourist, LayerMask.NameToLayer("MyBoat"));
			_tourist.active = false;
			_tourist.active = true;
			_tourist.GetComponentInChildren<Animation>().Play(sAnim, PlayMode.StopAll);
		}
		
		_boatCameraSpawn = boat.transform.Find("BoatCameraSpawn");
		if(_boatCameraSpawn == null) Debug.Log("Boat Camera Spawn Point not found");
		
		// Only sailboats have their two Mazemeno child renderers switched off; a missing child is
		// just logged.
		if(_boat_type == BoatType.SAILBOAT) {
			Transform mazemenoBack = boat.transform.Find("MazemenoBack");
			if(mazemenoBack != null) mazemenoBack.renderer.enabled = false;
			else Debug.Log("_mazemenoBack not found");
			
			Transform mazemenoFront = boat.transform.Find("MazemenoFront");
			if(mazemenoFront != null) mazemenoFront.renderer.enabled = false;
			else Debug.Log("_mazemenoFront not found");
		}

		// Controls are set again now that the player's boat exists; Awake also calls setControls
		// earlier.
		Functions_inst.setControls();

		// The x and z come from pos, but y is always forced to -0.5. For example, the new-game
		// pose (-533, 0.17, 1552) becomes (-533, -0.5, 1552).
		if(!simulate) {
			boat.transform.position = pos;
			Vector3 vectorH = boat.transform.position;
			vectorH.y = -0.5f;
			boat.transform.position = vectorH;
			boat.transform.localRotation = rot;
		}

		if(_mode_buyBoat) {
			if(_boat_type == BoatType.SAILBOAT) Functions_inst.StartCoroutine(Functions_inst.bringSailsDown());
		}
		else {
			// TransformPoint works in the boat's local space, so the camera sits 4 units up and 30
			// units behind the boat, then turns to face it.
			_camera.transform.position = boat.transform.TransformPoint(0.0f, 4.0f, -30.0f);
			_camera.transform.LookAt(boat.transform.position);
			
			// With no saved choice, camera 3 is selected and stored so a later call reuses it.
			if(_cameraIndex == -1) {
				Cameras.SelectCamera(3);
				_cameraIndex = 3;
			}
			else Cameras.SelectCamera(_cameraIndex);
		}
	}

	/// <summary>
	/// This downloads Types.txt and reads its non-empty lines in groups of three: type, name and
	/// description. Blank lines are skipped and don't advance the group.
	/// </summary>
	public virtual IEnumerator ReadBoatsIntoArray() {
		_boatType = new List<string>();
		_boatName = new List<string>();
		_boatDescr = new List<string>();
		_boatTypes = new List<string>();
		_boatTypesIdx = new List<int>();

		string fullUrl = Functions_inst.GetBaseUrl() + "Types.txt";
		boat_typesWWW = new WWW(fullUrl);
		
		yield return boat_typesWWW;

		StringReader textStream = new StringReader(boat_typesWWW.text);
		string line = textStream.ReadLine();
		int ind = 0;
		int triplet = 0;
		int j = -1;
		// For example, records of types A, A, B give _boatType [A, A, B], _boatTypes [A, B] and
		// _boatTypesIdx [0, 2]. Only the last added type is compared, so a type that reappears
		// later after a different one is listed again.
		for(; line != null; line = textStream.ReadLine()) {
			if(line.Length > 0) {
				triplet += 1;
				if(triplet == 1) {
					_boatType.Add(line);
					// A type equal to the start boat name still goes into _boatType and advances
					// ind, but it is never added to _boatTypes.
					if(line != StartGame.str_startBoatName) {
						if(j == -1) {
							_boatTypes.Add(line);
							_boatTypesIdx.Add(ind);
							j ++;
						}
						else if(_boatTypes[j] != line) {
							_boatTypes.Add(line);
							_boatTypesIdx.Add(ind);
							j ++;
						}
					}
					ind ++;
				}
				else if(triplet == 2) _boatName.Add(line);
				else if(triplet ==3) {
					_boatDescr.Add(line);
					triplet = 0;
				}
			}
		}
		textStream.Close();
		boat_typesWWW.Dispose();
		// Setting this to null is the signal that updateTouristBoatOwned waits for.
		boat_typesWWW = null;
	}

	/// <summary>
	/// This checks each frame until ReadBoatsIntoArray has finished. Then, on a first run or new
	/// game, it adds the first boat record as owned: its description, a price from
	/// calculateBoatPrice(1), a cost of 1 and its type.
	/// </summary>
	public virtual IEnumerator updateTouristBoatOwned() {
		while(!RuntimeServices.EqualityOperator(boat_typesWWW, null)) yield return null;
		
		if(StartGame._firstTime || StartGame._new_game) {
			// This indexes the first record, so Types.txt must contain at least one complete group
			// of three lines by now.
			_boatOwned1.Add(_boatDescr[0]);
			int buyprice = Functions_inst.calculateBoatPrice(1);
			_boatOwned2.Add(buyprice);
			_boatOwned3.Add(1);
			_boatOwned4.Add(_boatType[0]);
		}
	}
	
	/// <summary>
	/// This gives a captain ceil(reputation × 0.02) properties, each of a random type from 0 to 7
	/// at a random port. A reputation of 60 gives ceil(1.2) = 2 and 380 gives ceil(7.6) = 8, so
	/// nine captains place at most 72.
	/// </summary>
	public virtual void setCaptainsProperties(int captainId, int captainRep) {
		int propertyCount = Mathf.CeilToInt(captainRep * 0.02f); // 2% props
		_captainsProps[captainId] = propertyCount;
		for(int i=0; i<propertyCount; i++) {
			int w = UnityEngine.Random.Range(0, _properties.Length);
			int p = UnityEngine.Random.Range(0, _totalPorts);
			// A port already holding 10 is skipped by stepping to the next index and wrapping from
			// 51 to 0. The loop ends only if some port is below 10; with 52 ports and at most 72
			// placements, one always is.
			while(_portsReputation[p] >= 10) {
				p ++;
				if(p == _totalPorts) p = 0;
			}
			// This stores (port, captain, type) as a Vector3 and raises that port's count by one.
			_portsCaptainsProperties.Add(new Vector3(p, captainId, w));
			_portsReputation[p] = _portsReputation[p] + 1;
		}
	}
	
	/// <summary>
	/// This disposes any unfinished boat download and unloads the boat bundle. Unload(true) also
	/// unloads the assets loaded from it. It then clears the static component references listed
	/// below.
	/// </summary>
	public virtual void OnApplicationQuit() {
		Debug.Log("@@" + Time.time + " Quiting Application...");
		
		if(!RuntimeServices.EqualityOperator(download, null)) {
			download.Dispose();
			download = null;
		}
		if(_currentBoatBundle != null) {
			_currentBoatBundle.Unload(true);
			_currentBoatBundle = null;
		}
		
		Functions_inst = null;
		Messages_inst = null;
		PopUp_inst = null;
		Fader_inst = null;
		BIDProperty_inst = null;
		BIDPassenger_inst = null;
		BIDBoat_inst = null;
		BIDOther_inst = null;
		HUDTop_inst = null;
		KeyPress_inst = null;
		HighScore_inst = null;
		DockingMode_inst = null;
		Properties_inst = null;
		Treasure_inst = null;
	}
	
	public virtual void Main() {}
}
