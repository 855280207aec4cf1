// The game scene's top menu and property market: the inspector values of the panels (BID_Other's tabs,
// BID_Property's auction) and of Properties, the map camera that MapDrag pans and the boat icon that
// MapBoat turns. The panels themselves are built by BuildPanels, the map and its signs by BuildMap.
using UnityEngine;

public static partial class Scenes
{
	static void BuildMenu()
	{
		Texture2D[] Titles() { var t = new Texture2D[6]; for (int i = 0; i < t.Length; i++) t[i] = Tex("rankTitle" + i); return t; }

		Properties properties = UnityEngine.Object.FindObjectOfType<Properties>();
		properties.propertiesTypes = new[] { 0, 1, 2, 3, 4, 5, 6, 7 };

		BID_Property auction = UnityEngine.Object.FindObjectOfType<BID_Property>();
		auction.rankTitles = Titles();
		auction.backdrop = Tex("backdrop");
		auction.bidder_ribbon = Tex("bidder_ribbon");
		auction.bidder_bar = Tex("bidder_bar");
		auction.my_bidder_bar = Tex("my_bidder_bar");
		auction.click = Clip("click");

		BID_Other other = UnityEngine.Object.FindObjectOfType<BID_Other>();
		other.skippers = new Texture2D[10];
		other.rankTitles = Titles();
		other.b_up = Tex("b_up");
		other.b_down = Tex("b_down");
		other.b_same = Tex("b_same");
		other.sellBanner = Tex("sellBanner");
		other.soldTex = Tex("soldTex");
		other.cameraFilm = Tex("cameraFilm");
		other.liferings = Tex("liferings");
		other.boatDamage = Tex("boatDamage");
		other.diving = Tex("diving");
		other.boughtTex = Tex("boughtTex");
		other.fixedTex = Tex("fixedTex");
		other.expBanner = Tex("expBanner");
		other.mapOverlay = Tex("mapOverlay");
		other.cursorImageDrag = Tex("cursorImageDrag");
		other.cursorImagePoint = Tex("cursorImagePoint");
		other.skippersWindows = Tex("skippersWindows");
		other.WindAngle = Tex("WindAngle");
		other.WindAngleRotated = Tex("WindAngleRotated");
		other.weatherSunny = Tex("weatherSunny");
		other.weatherCloudy = Tex("weatherCloudy");
		other.weatherRainy = Tex("weatherRainy");
		other.renderTexture = new RenderTexture(755, 438, 16) { name = "mapRender" };
		other.statsRenderTexture = new RenderTexture(807, 452, 16) { name = "statsRender" };
		other.stampSound = Clip("stamp");
		other.bongoTreasure_snd = Clip("bongoTreasure");
		// the marker that the skippers' tab puts on the ports of a skipper's properties: a prefab (an asset)
		bool saved = Engine.BuildingAssets;
		Engine.BuildingAssets = true;
		try { other.propPrefab = Obj("PropMarker"); Add<MeshRenderer>(other.propPrefab); }
		finally { Engine.BuildingAssets = saved; }

		// the map camera hangs under a pivot over the map's middle (shown with the map); MapDrag pans it and eases it back
		GameObject pivot = Obj("CameraMapPivot", GameObject.FindWithTag("Map").transform);
		pivot.transform.position = new Vector3(-1200f, -460f, -580f);
		Transform cam = GameObject.Find("CameraMap").transform;
		cam.parent = pivot.transform;
		cam.localPosition = new Vector3(0f, 56f, -1.5f);
		Add<MapDrag>(cam.gameObject);
		Add<MapBoat>(Obj("BoatIcon", GameObject.FindWithTag("Mover").transform));
	}
}
