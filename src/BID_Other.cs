/*
 * Draws the desk's pop-up HUD windows (map, forecast, ranking, selling, treasure, expenses and
 * skipper stats) with Unity's immediate-mode GUI, one at a time according to currentTab. Each show
 * method prepares its window: it centers the window rect, fills the strings, textures and arrays
 * that the matching Tab_ drawer reads on every GUI pass, sets the top HUD's button flags and
 * finally switches currentTab. Sale, repair and purchase buttons start coroutines that change the
 * game state held in Simulation and fade a stamp texture through the shared alpha field. When such
 * a coroutine finishes, it calls the show method again so the window is rebuilt from the new
 * state. closeHUD turns off the map objects, stats camera and markers and hides every window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Other boardInteractiveDesk part, mainly the huds displayed on the windows
/// </summary>
[Serializable]
public class BID_Other : MonoBehaviour
{
	/// <summary>
	/// Selects the single window that OnGUI draws; each show method sets it last, after that
	/// window's data is ready, and closeHUD sets it to None so nothing is drawn.
	/// </summary>
	public Tab3 currentTab;
	public AudioClip bongoTreasure_snd;

	private string destination_name;	
	private float average_speed;
	private string average_speed_str;
	private string dayNum;
	private string suggestion;
	private string formattedTime;
	
	private Rect m_RankingWindowRect;
	private Rect m_ForecastWindowRect;
	private Rect m_MapWindowRect;
	private Rect m_SellWindowRect;
	private Rect m_TreasWindowRect;
	private Rect m_ExpenseWindowRect;
	private Rect m_StatsWindowRect;

	public GUISkin hudSkin;
	
	public Texture2D[] skippers;
	public Texture2D[] rankTitles;
	
	/// <summary>
	/// The four rank lists run in parallel with rankCountArray and rankChange: sortRanking swaps or
	/// rebuilds them together, so index i in each list always refers to the same skipper's row.
	/// </summary>
	private List<string> rankNamesArray;
	private List<int> rankRepArray;
	private List<string> rankTitleArray;
	private List<Texture2D> rankTitleImgArray;
	
	/// <summary>
	/// After sorting, holds for each ranking position the skipper illustration number as text ("0"
	/// to "8" for the other skippers, "9" or "10" for the player). It is used to load portraits, to
	/// choose property markers and to look up property counts.
	/// </summary>
	private string[] rankCountArray;
	
	/// <summary>
	/// Per ranking position: 2 means the reputation rose, 1 means it fell and 0 means it stayed the
	/// same, compared with Simulation._old_captains.
	/// </summary>
	private UnityScript.Lang.Array rankChange;
	public Texture2D b_up;
	public Texture2D b_down;
	public Texture2D b_same;
	
	/// <summary>
	/// Flat table of four blocks, each properties_length long: bought price, sale price, name with
	/// port, and rent. Entry i of each block is found at i + k * properties_length.
	/// </summary>
	private string[] props;
	/// <summary>
	/// Flat table of four blocks, each boats_length long: name, bought price, sale price and rent,
	/// indexed the same way as props.
	/// </summary>
	private string[] boats;
	private Texture2D[] texProperties;
	private Texture2D[] boatProperties;
	private int rentlength;
	private int properties_length;
	private int boats_length;
	private int scrollAreaY;
	private Vector2 scrollPosition;

	/// <summary>
	/// While true, Tab_Selling shows the fading sold stamp in place of the list; showSelling clears
	/// it once the fade ends.
	/// </summary>
	private bool sold;
	/// <summary>
	/// Stamp opacity written by FadeOnGUIAlpha and read by the selling and expenses drawers.
	/// </summary>
	private float alpha;
	/// <summary>
	/// Shared scratch value: set while building the selling table and again by the sale coroutines.
	/// </summary>
	private int salePrice;
	public AudioClip stampSound;
	public Texture2D sellBanner;
	public Texture2D soldTex;
	public Texture2D cameraFilm;
	public Texture2D liferings;
	public Texture2D boatDamage;
	public Texture2D diving;
	public Texture2D boughtTex;
	public Texture2D fixedTex;
	public Texture2D expBanner;
	private string divingGearStr;
	private string divingGearMoneyStr;
	private string divingGearMoneyRepairStr;
	private int divingGearFixed;
	private int divingGearMoney;

	private string liferingsStr;
	private string liferingsMoneyStr;
	private string liferingsMoneyRepairStr;
	private int liferingsFixed;
	private int liferingsMoney;

	private string filmStr;
	private string filmMoneyStr;
	private string filmMoneyRepairStr;
	private int filmFixed;
	private int filmMoney;

	private string damage_percent_str;
	private string damage_cost_str;
	private string damage_repair_str;
	private int damageFixed;
	private int damage_cost;

	/// <summary>
	/// Set by the purchase and repair coroutines so Tab_Expenses draws a stamp; getExpenses resets
	/// both flags when the window is rebuilt.
	/// </summary>
	private bool bought;
	private bool @fixed;
	
	/// <summary>
	/// Static flag that lets MoveObject keep running. Clearing it (showMap, closeHUD, the end of
	/// ZoomFocus) stops any camera glide that is in progress.
	/// </summary>
	public static bool mapFocus = false;
	public RenderTexture renderTexture;
	public Texture2D mapOverlay;

	private Vector3 currentHeading;
	private Vector3 targetHeading;
	/// <summary>
	/// Map icon of the player's boat, found by tag in showMap and used by ZoomFocus as the point
	/// the camera returns to.
	/// </summary>
	private Transform boatIconPosition;
	public Texture2D cursorImageDrag;
	public Texture2D cursorImagePoint;
	/// <summary>
	/// Target field of view for the map camera, kept between 40 and 100; the camera eases toward it
	/// in Tab_Map.
	/// </summary>
	public float FOV = 50;
	public float zoomSpeed = 25;

	public RenderTexture statsRenderTexture;
	public Texture2D skippersWindows;
	public Transform[] portsPos;
	public GameObject propPrefab;
	/// <summary>
	/// Property markers spawned for the skipper picked in the stats window, destroyed before a new
	/// pick and in closeHUD.
	/// </summary>
	private List<GameObject> propsInstantiated;
	/// <summary>
	/// Share of all properties per ranking position, filled by calculatePercentOwned.
	/// </summary>
	public int[] percentOwned;
	private float randomTopX;
	private float randomTopY;
	private float scaleX;
	private float scaleZ;

	private string suggest;
	private string moneyStr;
	private string treasure_txt;
	private Texture2D treasure_pic;
	private string tr_divingGearStr;
	private string tr_divingGearMoneyStr;

	public Texture2D WindAngle;
	public Texture2D WindAngleRotated;
	public Texture2D weatherSunny;
	public Texture2D weatherCloudy;
	public Texture2D weatherRainy;
	/// <summary>
	/// Scratch integer reused for forecast hours, wind speeds and wind angles.
	/// </summary>
	private int ind;
	private string weather_str;
	private string next_1hour;
	private string next_2hour;
	private string next_3hour;
	/// <summary>
	/// The current hour followed by the next three, wrapped around at midnight, used to index the
	/// forecast tables.
	/// </summary>
	private int[] hrs;
	
	/// <summary>
	/// Awake
	/// </summary>
	public virtual void Awake()
	{
		// Sets the initial tab before the first GUI pass.
		currentTab = Tab3.Map;
	}
	
	/// <summary>
	/// OnGUI
	/// </summary>
	public virtual void OnGUI()
	{
		// The skin is set before the pause check, so any later GUI drawing in the frame also uses
		// the HUD skin.
		GUI.skin = this.hudSkin;
		if (Pause._IsGamePaused)
			return;
		// Each window gets its own fixed id (0 to 6) and its own background style; the window
		// callback ignores the id and calls the matching drawer. Tab3.None falls through to
		// default and draws nothing.
		switch (currentTab)
		{
			case Tab3.Map:
				GUI.Window(0, m_MapWindowRect, id => this.Tab_Map(), string.Empty, "bgMap");
				break;
			case Tab3.Forecast:
				GUI.Window(1, m_ForecastWindowRect, id => this.Tab_Forecast(), string.Empty, "bgForecast");
				break;
			case Tab3.Ranking:
				GUI.Window(2, m_RankingWindowRect, id => this.Tab_Ranking(), string.Empty, "bgSelling");
				break;
			case Tab3.Selling:
				GUI.Window(3, m_SellWindowRect, id => this.Tab_Selling(), string.Empty, "bgSelling");
				break;
			case Tab3.Treasure:
				GUI.Window(4, m_TreasWindowRect, id => this.Tab_Treasure(), string.Empty, "bgTreasure");
				break;
			case Tab3.Expenses:
				GUI.Window(5, m_ExpenseWindowRect, id => this.Tab_Expenses(), string.Empty, "bgSelling");
				break;
			case Tab3.SkippersStats:
				GUI.Window(6, m_StatsWindowRect, id => this.Tab_SkippersStats(), string.Empty, "bgStats");
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Tab_Ranking
	/// </summary>
	public virtual void Tab_Ranking()
	{
		GUI.Label(new Rect(220, 62, 200, 25), StartGame.str_skipperRep, "fntWhiteCenter");
		GUI.Label(new Rect(330, 62, 200, 25), StartGame.str_skipperRank, "fntWhiteCenter");
		GUI.Label(new Rect(440, 62, 200, 25), StartGame.str_skipperProgress, "fntWhiteCenter");
		// The content area is 1100 tall, which fits ten rows spaced 110 apart.
		scrollPosition = GUI.BeginScrollView (new Rect (25, 92, 607, 400), scrollPosition, new Rect(0, 0, 580, 1100));
		// The lists are read in the order sortRanking left them, so row 0 is the highest
		// reputation.
		for (int i = 0; i < rankNamesArray.Count; i++)
		{
			int currentLevelStep = i * 110;
			GUI.DrawTexture(new Rect(0, currentLevelStep, 584, 104), sellBanner);
			GUI.DrawTexture(new Rect(6, currentLevelStep, 105, 105), skippers[i]);
			// The player's entry is recognised by its name and drawn in red, while the other
			// skippers are drawn in white.
			if (rankNamesArray[i] == StartGame.str_Skipper9 || rankNamesArray[i] == StartGame.str_Skipper10)
				GUI.Label(new Rect(90, currentLevelStep + 62, 300, 25), rankNamesArray[i], "fntRedLeft");
			else
				GUI.Label(new Rect(90, currentLevelStep + 62, 300, 25), rankNamesArray[i], "fntWhite");
			GUI.Label(new Rect(195, currentLevelStep + 62, 200, 25), rankRepArray[i].ToString(), "fntWhiteCenter");
			GUI.DrawTexture(new Rect(345, currentLevelStep + 59, 120, 28), rankTitleImgArray[i]);
			GUI.Label(new Rect(348, currentLevelStep + 42, 120, 25), rankTitleArray[i], "fntLightBlue");
			// The arrow comes from rankChange, which was swapped along with the other lists during
			// sorting, so it stays with its skipper's row.
			if ((int)rankChange[i] == 0)
				GUI.DrawTexture(new Rect(490, currentLevelStep + 22, 45, 45), b_same);
			else if ((int)rankChange[i] == 1)
				GUI.DrawTexture(new Rect(490, currentLevelStep + 22, 45, 45), b_down);
			else if ((int)rankChange[i] == 2)
				GUI.DrawTexture(new Rect(490, currentLevelStep + 22, 45, 45), b_up);
		}
		GUI.EndScrollView();
	}

	/// <summary>
	/// sortRanking
	/// </summary>
	public virtual void sortRanking()
	{
		// Builds the ranking lists from the simulation: the captains first and the player last,
		// with reputations in the same order. It then marks each entry's change against the old
		// reputations, sorts everything by reputation from high to low, loads the portraits and
		// assigns rank titles. showRanking and showSkippersStats both call it before drawing.
		string name;
		int rep;
		string count;
		int change;
		rankNamesArray = new List<string>();
		for (int i = 0; i < Simulation._captains.length; i++)
			rankNamesArray.Add(Simulation._captains[i].ToString());
		// Exactly one player entry is appended after the captains, so its index comes right after
		// theirs in both the name and reputation lists.
		if (StartGame._player_hero == 1) //The player chose the 9th skipper
			rankNamesArray.Add(StartGame.str_Skipper9);
		else //The player chose the 10th skipper
			rankNamesArray.Add(StartGame.str_Skipper10);
		rankRepArray = new List<int>();
		for (int i = 0; i < Simulation._captainsRep.Length; i++)
			rankRepArray.Add(Simulation._captainsRep[i]);
		rankRepArray.Add(Simulation._player_reputation);
		rankChange = new UnityScript.Lang.Array();
		// Room is made for ten entries before they are written by index.
		rankChange.length = 10;
		//Check if someone has changed reputation
		for (int i = 0; i < rankRepArray.Count; i++)
		{
			// This runs before sorting, so index i still matches Simulation._old_captains[i]: the
			// captains first, then the player.
			if (Simulation._old_captains[i] < rankRepArray[i])
				rankChange[i] = 2;
			else if (Simulation._old_captains[i] > rankRepArray[i])
				rankChange[i] = 1;
			else if (Simulation._old_captains[i] == rankRepArray[i])
				rankChange[i] = 0;
		}
		//Ranking by number in array, mapped to skipper_illustration
		if (StartGame._player_hero == 1)
			rankCountArray = new string[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };
		else
			rankCountArray = new string[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "10" };
		//ranking by rep
		for (int i = 0; i < rankRepArray.Count; i++)
		{
			for (int j = 0; j < rankRepArray.Count - 1; j++)
			{
				if (rankRepArray[j] < rankRepArray[j + 1])
				{
					name = rankNamesArray[j + 1];
					rankNamesArray[j + 1] = rankNamesArray[j];
					rankNamesArray[j] = name;
					rep = rankRepArray[j + 1];
					rankRepArray[j + 1] = rankRepArray[j];
					rankRepArray[j] = rep;
					count = rankCountArray[j + 1];
					rankCountArray[j + 1] = rankCountArray[j];
					rankCountArray[j] = count;
					change = (int)(rankChange[j + 1]);
					rankChange[j + 1] = rankChange[j];
					rankChange[j] = change;
				}
			}
		}
		for (int i = 0; i < rankNamesArray.Count; i++)
		{
			// Portraits are loaded from Resources by illustration number, so skippers[i] matches
			// the sorted row i.
			string url = "skippers/" + rankCountArray[i];
			skippers[i] = Resources.Load(url) as Texture2D;
		}
		//Set ranking titles corresponding to 'rank'
		rankTitleArray = new List<string>();		
		rankTitleImgArray = new List<Texture2D>();
		// Titles are chosen by reputation bands: below 101, 101–180, 181–260, 261–370, 371–490,
		// and above. For example, a reputation of 250 falls in the third band and gets
		// rankTitles[2].
		for (int i = 0; i < rankRepArray.Count; i++)
		{
			if (rankRepArray[i] < 101)
			{
				rankTitleArray.Add(StartGame.str_rank1);
				rankTitleImgArray.Add(rankTitles[0]);
			}
			else if (rankRepArray[i] < 181)
			{
				rankTitleArray.Add(StartGame.str_rank2);
				rankTitleImgArray.Add(rankTitles[1]);
			}
			else if (rankRepArray[i] < 261)
			{
				rankTitleArray.Add(StartGame.str_rank3);
				rankTitleImgArray.Add(rankTitles[2]);
			}
			else if (rankRepArray[i] < 371)
			{
				rankTitleArray.Add(StartGame.str_rank4);
				rankTitleImgArray.Add(rankTitles[3]);
			}
			else if (rankRepArray[i] < 491)
			{
				rankTitleArray.Add(StartGame.str_rank5);
				rankTitleImgArray.Add(rankTitles[4]);
			}
			else
			{
				rankTitleArray.Add(StartGame.str_rank6);
				rankTitleImgArray.Add(rankTitles[5]);
			}
		}
	}
	
	/// <summary>
	/// showRanking
	/// </summary>
	public virtual void showRanking()
	{
		// The window is 653 by 527, centered by subtracting half its size from the screen center.
		m_RankingWindowRect = new Rect(Screen.width * 0.5f - 326.5f, Screen.height * 0.5f - 263.5f, 653, 527);
		sortRanking();
		// The active tab's button flag is set to 2 and every other flag to 1; the other show
		// methods follow the same pattern.
		Simulation.HUDTop_inst.map = 1;
		Simulation.HUDTop_inst.forecast = 1;				
		Simulation.HUDTop_inst.rank = 2;
		Simulation.HUDTop_inst.sell = 1;	
		Simulation.HUDTop_inst.skipper_stat = 1;
		Simulation.HUDTop_inst.property = 1;
		Simulation.HUDTop_inst.boat = 1;
		Simulation.HUDTop_inst.treasure = 1;
		Simulation.HUDTop_inst.expenses = 1;
		currentTab = Tab3.Ranking;
	}
	
	/// <summary>
	/// Tab_Selling
	/// </summary>
	public virtual void Tab_Selling()
	{
		GUI.Label(new Rect(137, 62, 200, 25), StartGame.str_priceBought, "fntYellowCenter");
		GUI.Label(new Rect(247, 62, 200, 25), StartGame.str_priceRent, "fntYellowCenter");
		GUI.Label(new Rect(357, 62, 200, 25), StartGame.str_priceSell, "fntYellowCenter");
		// No rows to sell: a fixed message is shown instead of the list.
		if (rentlength == 0)
		{
			GUI.Label(new Rect(200, 110, 200, 25), StartGame.str_noProperties, "fntWhite");
			GUI.Label(new Rect(200, 135, 200, 25), StartGame.str_noBoats, "fntWhite");
		}
		else if (sold)
		{
			GUI.color = new Color(1, 1, 1, alpha);
			GUI.DrawTexture(new Rect(100, 122, 388, 276), soldTex);
		}
		else
		{
			// Property rows come first and boat rows follow, each 110 tall, which matches
			// scrollAreaY = rentlength * 110.
			int currentLevelStep = 0;
			scrollPosition = GUI.BeginScrollView (new Rect (25, 92, 607, 400), scrollPosition, new Rect(0, 0, 580, scrollAreaY));
			for (int i = 0; i < properties_length; i++)
			{
				GUI.DrawTexture(new Rect(0, currentLevelStep, 584, 104), sellBanner);
				GUI.DrawTexture(new Rect(10, currentLevelStep + 2, 160, 98), texProperties[i]);

				// The columns draw the name block (2n), then bought price (block 0), rent (block
				// 3n) and sale price (block n) from the props table.
				GUI.Label(new Rect(180, currentLevelStep + 7, 300, 25), props[i + properties_length + properties_length], "fntWhiteLeft");
				GUI.Label(new Rect(185, currentLevelStep + 60, 200, 25), props[i], "fntWhite");
				GUI.Label(new Rect(300, currentLevelStep + 60, 200, 25), props[i + properties_length + properties_length + properties_length], "fntWhite");
				GUI.Label(new Rect(397, currentLevelStep + 60, 200, 25), props[i + properties_length], "fntWhite");
				if (GUI.Button(new Rect(490, currentLevelStep + 20, 63, 63), StartGame.str_sellNow, "sellButton"))
				{
					Simulation._click_snd.GetComponent<AudioSource>().Play();
					// The loop index is passed by value to the coroutine, so the row that was
					// clicked is the one sold.
					StartCoroutine(sellProperty(i));
				}
				currentLevelStep += 110;
			}
			for (int i = 0; i < boats_length; i++)
			{
				GUI.DrawTexture(new Rect(0, currentLevelStep, 584, 104), sellBanner);
				GUI.DrawTexture(new Rect(10, currentLevelStep + 2, 160, 98), boatProperties[i]);
				// The boat columns draw name (block 0), bought price (block m), rent (block 3m)
				// and sale price (block 2m).
				GUI.Label(new Rect(180, currentLevelStep + 7, 300, 25), boats[i], "fntWhiteLeft");
				GUI.Label(new Rect(185, currentLevelStep + 60, 200, 25), boats[i + boats_length], "fntWhite");
				GUI.Label(new Rect(300, currentLevelStep + 60, 200, 25), boats[i + boats_length + boats_length + boats_length], "fntWhite");
				GUI.Label(new Rect(397, currentLevelStep + 60, 200, 25), boats[i + boats_length + boats_length], "fntWhite");
				if (GUI.Button(new Rect(490, currentLevelStep + 20, 63, 63), StartGame.str_sellNow, "sellButton"))
				{
					Simulation._click_snd.GetComponent<AudioSource>().Play();
					StartCoroutine(sellBoat(i));
				}
				currentLevelStep += 110;
			}
			GUI.EndScrollView();
		}
	}
	
	/// <summary>
	/// showSelling
	/// </summary>
	public virtual void showSelling()
	{
		m_SellWindowRect = new Rect(Screen.width * 0.5f - 326.5f, Screen.height * 0.5f - 264.5f, 653, 529);
		getPropertiesAndBoatsOwned();
		sold = false;
		Simulation.HUDTop_inst.map = 1;
		Simulation.HUDTop_inst.forecast = 1;
		Simulation.HUDTop_inst.rank = 1;
		Simulation.HUDTop_inst.sell = 2;
		Simulation.HUDTop_inst.skipper_stat = 1;
		Simulation.HUDTop_inst.property = 1;
		Simulation.HUDTop_inst.boat = 1;
		Simulation.HUDTop_inst.treasure = 1;
		Simulation.HUDTop_inst.expenses = 1;
		currentTab = Tab3.Selling;
	}
	
	/// <summary>
	/// getPropertiesAndBoatsOwned
	/// </summary>
	public virtual void getPropertiesAndBoatsOwned()
	{
		// Counts the owned properties and boats, then fills the props and boats display tables and
		// their textures. When there is nothing to list it returns early, and the old tables stay
		// in place, unread.
		properties_length = Simulation._owned1.Count;
		// The boat count is one less than the number of entries in _boatOwned1, so the last entry
		// in the boat lists is never listed. The value is clamped to zero when the list is empty.
		boats_length = Simulation._boatOwned1.Count - 1;
		if (boats_length < 0)
			boats_length = 0;
		rentlength = properties_length + boats_length;
		if (rentlength == 0)
			return;
		scrollAreaY = rentlength * 110;
		// The scroll view is reset to the top whenever the list is rebuilt.
		scrollPosition = Vector2.zero;
		if (properties_length != 0)
		{
			props = new string[properties_length * 4];
			texProperties = new Texture2D[properties_length];
			for (int i = 0; i < properties_length; i++)
			{
				texProperties[i] = Resources.Load("properties/" + Simulation._owned6[i]) as Texture2D;
				props[i] = Simulation._owned2[i] + StartGame.moneySymbol;
				// A stored sale price of zero is replaced by 60% of the bought price, truncated,
				// and written back to _owned5. For example, a price of 1000 gives 600, and that
				// value is then used both here and by sellProperty.
				if (Simulation._owned5[i] == 0) //Used for initial properties to screw player up!
				{
					salePrice = (int)(Simulation._owned2[i] * 0.6f);
					Simulation._owned5[i] = salePrice;
					props[i + properties_length] = salePrice + StartGame.moneySymbol;
				}
				else
					props[i + properties_length] = Simulation._owned5[i] + StartGame.moneySymbol;
				// _owned3 holds the port index of each property; it picks both the port name and
				// the port reputation used for the rent.
				int portGot = Simulation._owned3[i];
				props[i + properties_length + properties_length] = Simulation._properties[Simulation._owned1[i]] + " (" + Simulation._ports[portGot] + ")";
				int cost = Simulation.Functions_inst.calculatePriceForRent(Simulation._owned1[i], Simulation._portsReputation[portGot]);
				props[i + properties_length + properties_length + properties_length] = cost + StartGame.moneySymbol;
			}
		}
		if (boats_length != 0)
		{
			boats = new string[boats_length * 4];
			boatProperties = new Texture2D[boats_length];
			for (int i = 0; i < boats_length; i++)
			{
				boatProperties[i] = Resources.Load("properties/" + Simulation._boatOwned4[i]) as Texture2D;
				boats[i] = Simulation._boatOwned1[i].ToString();
				boats[i + boats_length] = Simulation._boatOwned2[i] + StartGame.moneySymbol;
				// The boat sale price is computed each time rather than stored, from the two boat
				// lists; sellBoat uses the same call, so the sale pays what was displayed.
				salePrice = Simulation.Functions_inst.calculateBoatPriceForSale(Simulation._boatOwned3[i], Simulation._boatOwned2[i]);
				boats[i + boats_length + boats_length] = salePrice + StartGame.moneySymbol;
				boats[i + boats_length + boats_length + boats_length] = Simulation.Functions_inst.calculateBoatPriceForRent(Simulation._boatOwned3[i]) + StartGame.moneySymbol;
			}
		}
	}
	
	/// <summary>
	/// sellProperty
	/// </summary>
	/// <param name='propNo'>
	/// Prop no.
	/// </param>
	public virtual IEnumerator sellProperty(int propNo)
	{		
		// Raising sold first hides the list, so a second click on the same row cannot happen
		// during the fade.
		sold = true;
		// The price is read before removeFromProperties, because the removal shifts the lists.
		salePrice = Simulation._owned5[propNo];
		Simulation.Functions_inst.removeFromProperties(propNo);
		AudioSource.PlayClipAtPoint(stampSound, transform.position);
		Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.setMoney(int.Parse(Simulation._player_money) + salePrice));
		int owned = int.Parse(Simulation._ownedProperties);
		Simulation._ownedProperties = owned.ToString();
		// Random.Range with integers leaves out the upper bound, so the player's reputation
		// changes by a value from -12 to -5.
		Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.playerReputation(UnityEngine.Random.Range(-12, -4)));
		// Waits for the two-second stamp fade, then rebuilds the window; showSelling also resets
		// sold.
		yield return StartCoroutine(FadeOnGUIAlpha(2f, Fade.Out));
		showSelling();		
	}
	
	/// <summary>
	/// sellBoat
	/// </summary>
	/// <param name='boatNo'>
	/// Boat no.
	/// </param>
	public virtual IEnumerator sellBoat(int boatNo)
	{
		sold = true;
		// The price is computed before the four parallel boat lists are trimmed at the same index.
		// Removing from all four keeps them aligned.
		salePrice = Simulation.Functions_inst.calculateBoatPriceForSale(Simulation._boatOwned3[boatNo], Simulation._boatOwned2[boatNo]);
		Simulation._boatOwned1.RemoveAt(boatNo);
		Simulation._boatOwned2.RemoveAt(boatNo);
		Simulation._boatOwned3.RemoveAt(boatNo);
		Simulation._boatOwned4.RemoveAt(boatNo);
		AudioSource.PlayClipAtPoint(stampSound, transform.position);
		Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.setMoney(int.Parse(Simulation._player_money) + salePrice));
		yield return StartCoroutine(FadeOnGUIAlpha(2f, Fade.Out));
		showSelling();
	}
	
	/// <summary>
	/// FadeOnGUIAlpha
	/// </summary>
	/// <param name='timer'>
	/// Timer.
	/// </param>
	/// <param name='fadeType'>
	/// Fade type
	/// </param>
	public virtual IEnumerator FadeOnGUIAlpha(float timer, Fade fadeType)
	{
		// Moves alpha from start to end over about timer seconds: each frame adds deltaTime /
		// timer to the progress. For example, with timer 2 at 60 frames per second it takes about
		// 120 frames. Mathf.Lerp clamps, so the last step lands exactly on the end value.
		float start = fadeType == Fade.In ? 0 : 1.0f;
		float end = fadeType == Fade.In ? 1.0f : 0;
		float i = 0.0f;
		float step = 1.0f / timer;
		while (i < 1.0f)
		{
			i += step * Time.deltaTime;
			alpha = Mathf.Lerp(start, end, i);
			yield return null;
		}
	}
	
	/// <summary>
	/// Tab_Expenses
	/// </summary>
	public virtual void Tab_Expenses()
	{
		GUI.Label(new Rect(130, 62, 200, 25), StartGame.str_ExpenseQuantity, "fntYellowCenter");
		GUI.Label(new Rect(240, 62, 200, 25), StartGame.str_ExpenseCost, "fntYellowCenter");
		GUI.Label(new Rect(350, 62, 200, 25), StartGame.str_Repaired, "fntYellowCenter");
		// Both stamps read the alpha that the running purchase or repair coroutine is fading out.
		if (bought)
		{
			GUI.color = new Color(1, 1, 1, alpha);
			GUI.DrawTexture(new Rect(100, 122, 388, 276), boughtTex);
		}
		if (@fixed)
		{
			GUI.color = new Color(1, 1, 1, alpha);
			GUI.DrawTexture(new Rect(100, 122, 388, 276), fixedTex);
		}
		// The content height of 440 is set in getExpenses and covers the four rows placed 110
		// apart.
		scrollPosition = GUI.BeginScrollView (new Rect (25, 92, 607, 400), scrollPosition, new Rect(0, 0, 580, scrollAreaY));

		GUI.DrawTexture(new Rect(0, 0, 584, 104), expBanner);
		GUI.DrawTexture(new Rect(10, 0, 119, 96), boatDamage, ScaleMode.ScaleToFit);
		GUI.Label(new Rect(115, 7, 300, 25), StartGame.str_damage, "fntLightBlueLeft");
		// A damage value of -547 is the one fixDamage sets on a full repair; in that case
		// getExpenses computes zero damage, and the row shows OK with no button.
		if (Simulation._player_damage == -547)
			GUI.Label(new Rect(280, 7, 200, 25), StartGame.str_OK, "fntWhite");
		else
		{
			GUI.Label(new Rect(185, 60, 200, 25), damage_percent_str, "fntWhite");
			GUI.Label(new Rect(290, 60, 200, 25), damage_cost_str, "fntWhite");
			GUI.Label(new Rect(395, 60, 200, 25), damage_repair_str, "fntWhite");
			if (GUI.Button(new Rect(490, 20, 63, 63), StartGame.str_fixNow, "sellButton"))
			{
				Simulation._click_snd.GetComponent<AudioSource>().Play();
				StartCoroutine(fixDamage());
			}
		}

		GUI.DrawTexture(new Rect(0, 110, 584, 104), expBanner);
		GUI.DrawTexture(new Rect(10, 110, 119, 96), diving, ScaleMode.ScaleToFit);
		GUI.Label(new Rect(115, 117, 300, 25), StartGame.str_divingGear, "fntLightBlueLeft");
		// Each supply row counts as full at the same value the purchase coroutines set on a full
		// buy: 600 gear, 15 liferings, 18 film.
		if (Simulation._divingGear == 600)
			GUI.Label(new Rect(280, 117, 200, 25), StartGame.str_OK, "fntWhite");
		else
		{
			GUI.Label(new Rect(185, 170, 200, 25), divingGearStr, "fntWhite");
			GUI.Label(new Rect(290, 170, 200, 25), divingGearMoneyStr, "fntWhite");
			GUI.Label(new Rect(395, 170, 200, 25), divingGearMoneyRepairStr, "fntWhite");
			if (GUI.Button(new Rect(490, 130, 63, 63), StartGame.str_buyNow, "sellButton"))
			{
				Simulation._click_snd.GetComponent<AudioSource>().Play();
				StartCoroutine(buyGear());
			}
		}

		GUI.DrawTexture(new Rect(0, 220, 584, 104), expBanner);
		GUI.DrawTexture(new Rect(10, 220, 119, 96), liferings, ScaleMode.ScaleToFit);
		GUI.Label(new Rect(115, 227, 300, 25), StartGame.str_liferings, "fntLightBlueLeft");
		if (Simulation._liferings == 15)
			GUI.Label(new Rect(280, 227, 200, 25), StartGame.str_OK, "fntWhite");
		else
		{
			GUI.Label(new Rect(185, 280, 200, 25), liferingsStr, "fntWhite");
			GUI.Label(new Rect(290, 280, 200, 25), liferingsMoneyStr, "fntWhite");
			GUI.Label(new Rect(395, 280, 200, 25), liferingsMoneyRepairStr, "fntWhite");
			if (GUI.Button(new Rect(490, 240, 63, 63), StartGame.str_buyNow, "sellButton"))
			{
				Simulation._click_snd.GetComponent<AudioSource>().Play();
				StartCoroutine(buyLiferings());
			}
		}

		GUI.DrawTexture(new Rect(0, 330, 584, 104), expBanner);
		GUI.DrawTexture(new Rect(10, 330, 119, 96), cameraFilm, ScaleMode.ScaleToFit);
		GUI.Label(new Rect(115, 337, 300, 25), StartGame.str_camera, "fntLightBlueLeft");
		if (Simulation._cameraFilm == 18)
			GUI.Label(new Rect(280, 337, 200, 25), StartGame.str_OK, "fntWhite");
		else
		{
			GUI.Label(new Rect(185, 390, 200, 25), filmStr, "fntWhite");
			GUI.Label(new Rect(290, 390, 200, 25), filmMoneyStr, "fntWhite");
			GUI.Label(new Rect(395, 390, 200, 25), filmMoneyRepairStr, "fntWhite");
			if (GUI.Button(new Rect(490, 350, 63, 63), StartGame.str_buyNow, "sellButton"))
			{
				Simulation._click_snd.GetComponent<AudioSource>().Play();
				StartCoroutine(buyCamera());
			}
		}
		
		GUI.EndScrollView();
	}
	
	/// <summary>
	/// showExpenses
	/// </summary>
	public virtual void showExpenses()
	{
		m_ExpenseWindowRect = new Rect(Screen.width * 0.5f - 326.5f, Screen.height * 0.5f - 264.5f, 653, 529);
		getExpenses();
		Simulation.HUDTop_inst.map = 1;
		Simulation.HUDTop_inst.forecast = 1;
		Simulation.HUDTop_inst.rank = 1;
		Simulation.HUDTop_inst.sell = 1;
		Simulation.HUDTop_inst.skipper_stat = 1;
		Simulation.HUDTop_inst.property = 1;
		Simulation.HUDTop_inst.boat = 1;
		Simulation.HUDTop_inst.treasure = 1;
		Simulation.HUDTop_inst.expenses = 2;
		currentTab = Tab3.Expenses;		
	}
	
	/// <summary>
	/// getExpenses
	/// </summary>
	public virtual void getExpenses()
	{
		// Precomputes the cost and partial-purchase amounts for the four expense rows from the
		// current money. The fix and buy coroutines later reuse these cached values, so this
		// method must run before they do; showExpenses runs it on every rebuild.
		scrollAreaY = 440;
		scrollPosition = Vector2.zero;
		int money = int.Parse(Simulation._player_money);
		// Damage is measured from the -547 baseline. For example, a damage value of -447 gives
		// 100, which is 18% (ceil of 18), so the repair costs 18 * 18 = 324.
		int damage = 547 + Simulation._player_damage;
		int perc = Mathf.CeilToInt(damage * 0.18f);
		damage_percent_str = perc + "%";
		damage_cost = perc * 18;
		if (damage_cost > money)
		{ 
			// money / 10 is integer division, so CeilToInt gets a whole number. For example, 95
			// money repairs 9 damage points and uses up all the money.
			damageFixed = Mathf.CeilToInt(money / 10);
			damage_cost_str = Simulation._player_money + StartGame.moneySymbol;
			damage_repair_str = damageFixed.ToString();
		}
		else
		{
			damage_cost_str = damage_cost + StartGame.moneySymbol;
			damage_repair_str = "100%";
		}
		int divingGear = 600 - Simulation._divingGear;
		// For example, with 400 gear, 200 is missing: that shows as 34% (ceil of 33.2) and costs
		// 400. With only 150 money, the partial amount is ceil(75) = 75 gear.
		int divingGear_perc = Mathf.CeilToInt(divingGear * 0.166f);
		divingGearStr = divingGear_perc + "%";
		divingGearMoney = divingGear * 2;
		if (divingGearMoney > money)
		{ 
			divingGearFixed = Mathf.CeilToInt(money * 0.5f);
			divingGearMoneyStr = Simulation._player_money + StartGame.moneySymbol;
			divingGearMoneyRepairStr = divingGearFixed.ToString();
		}
		else
		{
			divingGearMoneyStr = divingGearMoney + StartGame.moneySymbol;
			divingGearMoneyRepairStr = "100%";
		}
		// Liferings cost 40 each. For example, with 12 held, 3 are missing and cost 120; with 100
		// money, the partial amount is 100 / 40 = 2 rings.
		int lifeRings = 15 - Simulation._liferings;
		liferingsStr = lifeRings.ToString();
		liferingsMoney = lifeRings * 40;
		if (liferingsMoney > money)
		{
			liferingsFixed = Mathf.CeilToInt(money / 40);
			liferingsMoneyStr = Simulation._player_money + StartGame.moneySymbol;
			liferingsMoneyRepairStr = liferingsFixed.ToString();
		}
		else
		{
			liferingsMoneyStr = liferingsMoney + StartGame.moneySymbol;
			liferingsMoneyRepairStr = "100%";
		}
		// Film costs 30 per unit; the partial amount is money / 30, using integer division.
		int film = 18 - Simulation._cameraFilm;
		filmStr = film.ToString();
		filmMoney = film * 30;
		if (filmMoney > money)
		{
			filmFixed = Mathf.CeilToInt(money / 30);
			filmMoneyStr = Simulation._player_money + StartGame.moneySymbol;
			filmMoneyRepairStr = filmFixed.ToString();
		}
		else
		{
			filmMoneyStr = filmMoney + StartGame.moneySymbol;
			filmMoneyRepairStr = "100%";
		}
		// Stamps are cleared here, so they vanish when the window is rebuilt after a purchase.
		bought = false;
		@fixed = false;
	}
	
	/// <summary>
	/// fixDamage
	/// </summary>
	public virtual IEnumerator fixDamage()
	{
		// With no money, the coroutine ends at once: there is no stamp, no change and no rebuild.
		int money = int.Parse(Simulation._player_money);
		if (money == 0)
			yield break;
		@fixed = true;
		AudioSource.PlayClipAtPoint(stampSound, transform.position);
		// When the player cannot pay in full, the damage value is lowered by the cached
		// damageFixed and all the money is spent; otherwise the value is reset to the baseline and
		// the full cost is paid.
		if (damage_cost > money)
		{
			Simulation._player_damage -= damageFixed;
			Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.setMoney(0));
		}
		else
		{
			Simulation._player_damage = -547;
			// Money is re-read from the string, not taken from the local copy, to compute the new
			// balance.
			Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.setMoney(int.Parse(Simulation._player_money) - damage_cost));
		}
		yield return StartCoroutine(FadeOnGUIAlpha(2f, Fade.Out));
		showExpenses();		
	}
	
	/// <summary>
	/// buyGear
	/// </summary>
	public virtual IEnumerator buyGear()
	{	
		int money = int.Parse(Simulation._player_money);
		if (money == 0)
			yield break;
		bought = true;
		AudioSource.PlayClipAtPoint(stampSound, transform.position);
		// The same full-or-partial rule as the repair applies, using the gear amounts cached by
		// getExpenses; a full buy sets the gear to 600.
		if (divingGearMoney > money)
		{
			Simulation._divingGear += divingGearFixed;
			Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.setMoney(0));
		}
		else
		{
			Simulation._divingGear = 600;
			Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.setMoney(int.Parse(Simulation._player_money) - divingGearMoney));
		}
		yield return StartCoroutine(FadeOnGUIAlpha(2f, Fade.Out));
		showExpenses();
	}
	
	/// <summary>
	/// buyLiferings
	/// </summary>
	public virtual IEnumerator buyLiferings()
	{
		int money = int.Parse(Simulation._player_money);
		if (money == 0)
			yield break;
		bought = true;
		AudioSource.PlayClipAtPoint(stampSound, transform.position);
		// A partial buy adds the cached affordable count; a full buy sets the count to 15.
		if (liferingsMoney > money)
		{
			Simulation._liferings += liferingsFixed;
			Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.setMoney(0));
		}
		else
		{
			Simulation._liferings = 15;
			Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.setMoney(int.Parse(Simulation._player_money) - liferingsMoney));
		}
		yield return StartCoroutine(FadeOnGUIAlpha(2f, Fade.Out));
		showExpenses();
	}
	
	/// <summary>
	/// buyCamera
	/// </summary>
	public virtual IEnumerator buyCamera()
	{
		int money = int.Parse(Simulation._player_money);
		if (money == 0) yield break;
		bought = true;
		AudioSource.PlayClipAtPoint(stampSound, transform.position);
		// A partial buy adds the cached affordable film; a full buy sets it to 18.
		if (filmMoney > money)
		{
			Simulation._cameraFilm += filmFixed;
			Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.setMoney(0));
		}
		else
		{
			Simulation._cameraFilm = 18;
			Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.setMoney(int.Parse(Simulation._player_money) - filmMoney));
		}
		yield return StartCoroutine(FadeOnGUIAlpha(2f, Fade.Out));
		showExpenses();
	}
	
	/// <summary>
	/// Tab_Map
	/// </summary>
	public virtual void Tab_Map()
	{
		// The render texture, which shows what the map camera sees, is drawn first and the frame
		// overlay on top of it.
		GUI.DrawTexture(new Rect(56, 90, 755, 438), renderTexture);
		GUI.DrawTexture(new Rect(0, 0, 869, 586), mapOverlay);
		GUI.Label(new Rect(178, 57, 150, 30), StartGame.str_Map, "fntWhiteLeft");

		// RepeatButton returns true on every GUI pass while held, so each pass starts a short
		// coroutine that nudges FOV once.
		if (GUI.RepeatButton(new Rect(645, 480, 44, 45), string.Empty, "btnZoomIn"))
			StartCoroutine(ZoomIn());
		if (GUI.RepeatButton(new Rect(700, 480, 44, 45), string.Empty, "btnZoomOut"))
			StartCoroutine(ZoomOut());
		// The focus button only appears when a destination port is set, since ZoomFocus indexes
		// portSigns with it.
		if (Simulation._destination_port > -1 && GUI.Button(new Rect(755, 480, 44, 45), string.Empty, "btnFocus"))
			StartCoroutine(ZoomFocus());

		// The scroll wheel changes the target FOV; the camera's actual field of view then moves a
		// fraction of the way toward it on each pass, which gives a smooth zoom.
		FOV -= Input.GetAxis("Mouse ScrollWheel") * zoomSpeed;
		FOV = Mathf.Clamp(FOV, 40, 100);
		Simulation._cameraMap.camera.fieldOfView = Mathf.Lerp(Simulation._cameraMap.camera.fieldOfView, FOV, Time.deltaTime);
	}
	
	/// <summary>
	/// showMap
	/// </summary>
	public virtual IEnumerator showMap()
	{
		// Activates the map scene, waits one frame, then finds the active boat icon by tag and
		// centers the map camera above it on x and z, keeping its height.
		Simulation._mapObjects.SetActiveRecursively(true);
		Simulation._mapMoverObjects.SetActiveRecursively(true);
		Simulation._boat.GetComponent<Map>().enabled = true;
		Simulation.MapSignControl_inst.SetFlashingObjects();
		// The wait comes before FindWithTag, which only finds active objects, so the icon has a
		// frame to become available after the activation above.
		yield return null;
		boatIconPosition = GameObject.FindWithTag("Mover").transform;
		Vector3 cameraPos = Simulation._cameraMap.transform.position;
		cameraPos.x = boatIconPosition.position.x;
		Simulation._cameraMap.transform.position = cameraPos;
		cameraPos = Simulation._cameraMap.transform.position;
		cameraPos.z = boatIconPosition.position.z;
		Simulation._cameraMap.transform.position = cameraPos;
		// Stops any focus glide still running from an earlier visit.
		mapFocus = false;
		Cursor.cursorImage = cursorImageDrag;
		Simulation.HUDTop_inst.map = 2;
		Simulation.HUDTop_inst.forecast = 1;				
		Simulation.HUDTop_inst.rank = 1;
		Simulation.HUDTop_inst.sell = 1;	
		Simulation.HUDTop_inst.skipper_stat = 1;
		Simulation.HUDTop_inst.property = 1;
		Simulation.HUDTop_inst.boat = 1;
		Simulation.HUDTop_inst.treasure = 1;
		Simulation.HUDTop_inst.expenses = 1;
		m_MapWindowRect = new Rect(Screen.width * 0.5f - 435, Screen.height * 0.5f - 293, 869, 586);
		currentTab = Tab3.Map;
	}

	/// <summary>
	/// ZoomIn
	/// </summary>
	public virtual IEnumerator ZoomIn()
	{
		// Runs one step only: it lowers the target FOV by 35 per second times this frame's delta.
		// Repeated calls from the held button build up the zoom.
		if (Simulation._cameraMap.camera.fieldOfView > 40)
		{
			FOV -= 35 * Time.deltaTime;
			FOV = Mathf.Clamp(FOV, 40, 100);
			yield return null;
		}
	}

	/// <summary>
	/// ZoomOut
	/// </summary>
	public virtual IEnumerator ZoomOut()
	{
		if (Simulation._cameraMap.camera.fieldOfView < 100)
		{
			FOV += 35 * Time.deltaTime;
			FOV = Mathf.Clamp(FOV, 40, 100);
			yield return null;
		}
	}

	/// <summary>
	/// ZoomFocus
	/// </summary>
	public virtual IEnumerator ZoomFocus()
	{
		// The flag keeps MoveObject running; if it is cleared elsewhere, both glides stop early.
		mapFocus = true;
		Vector3 currentPos = Simulation._cameraMap.transform.position;
		// Target height is held at the camera's height, so the camera only slides across the map:
		// first to the destination port over 1.5 s, then it waits 2.5 s, then returns to the boat
		// icon over 0.5 s.
		Vector3 targetPos = Simulation.MapSignControl_inst.portSigns[Simulation._destination_port].transform.position;
		targetPos.y = Simulation._cameraMap.transform.position.y;		
		yield return StartCoroutine(this.MoveObject(Simulation._cameraMap.transform, currentPos, targetPos, 1.5f));
		yield return new WaitForSeconds(2.5f);
		// The return target is read after the wait, so it follows the boat icon's current
		// position.
		currentPos = boatIconPosition.position;
		currentPos.y = Simulation._cameraMap.transform.position.y;		
		yield return StartCoroutine(this.MoveObject(Simulation._cameraMap.transform, targetPos, currentPos, 0.5f));
		mapFocus = false;
	}

	/// <summary>
	/// MoveObject
	/// </summary>
	/// <param name='thisTransform'>
	/// This transform.
	/// </param>
	/// <param name='startPos'>
	/// Start position.
	/// </param>
	/// <param name='endPos'>
	/// End position.
	/// </param>
	/// <param name='time'>
	/// Time.
	/// </param>
	public virtual IEnumerator MoveObject(Transform thisTransform, Vector3 startPos, Vector3 endPos, float time)
	{
		// Moves the transform from startPos to endPos over time seconds, stopping early if
		// mapFocus is cleared. Vector3.Lerp clamps, so a full run ends exactly at endPos.
		var i = 0.0f;
		var rate = 1.0f / time;
		while (i < 1.0f && mapFocus)
		{
			i += Time.deltaTime * rate;
			thisTransform.position = Vector3.Lerp(startPos, endPos, i);
			yield return null;
		}
	}
	
	/// <summary>
	/// Tab_SkippersStats
	/// </summary>
	public virtual void Tab_SkippersStats()
	{
		// Ten fixed slots, two rows of five, drawn in ranking order from the lists that
		// sortRanking built; showSkippersStats sorts before switching here.
		GUI.DrawTexture(new Rect(31, 61, 807, 452), statsRenderTexture);
		GUI.Label(new Rect(314, 27, 200, 30), StartGame.str_TabSkippers, "fntWhiteCenter");
		GUI.DrawTexture(new Rect(50, 80, 775, 138), skippersWindows);
		GUI.DrawTexture(new Rect(51, 88, 45, 45), skippers[0]);
		GUI.DrawTexture(new Rect(210, 88, 45, 45), skippers[1]);
		GUI.DrawTexture(new Rect(367, 88, 45, 45), skippers[2]);
		GUI.DrawTexture(new Rect(523, 88, 45, 45), skippers[3]);
		GUI.DrawTexture(new Rect(680, 88, 45, 45), skippers[4]);
		GUI.DrawTexture(new Rect(51, 171, 45, 45), skippers[5]);
		GUI.DrawTexture(new Rect(210, 171, 45, 45), skippers[6]);
		GUI.DrawTexture(new Rect(367, 171, 45, 45), skippers[7]);
		GUI.DrawTexture(new Rect(523, 171, 45, 45), skippers[8]);
		GUI.DrawTexture(new Rect(680, 171, 45, 45), skippers[9]);
		GUI.Label(new Rect(50, 60, 136, 25), rankNamesArray[0], "fntSuggestWhite");
		GUI.Label(new Rect(210, 60, 136, 25), rankNamesArray[1], "fntSuggestWhite");
		GUI.Label(new Rect(367, 60, 136, 25), rankNamesArray[2], "fntSuggestWhite");
		GUI.Label(new Rect(523, 60, 136, 25), rankNamesArray[3], "fntSuggestWhite");
		GUI.Label(new Rect(680, 60, 136, 25), rankNamesArray[4], "fntSuggestWhite");
		GUI.Label(new Rect(50, 140, 136, 25), rankNamesArray[5], "fntSuggestWhite");
		GUI.Label(new Rect(210, 140, 136, 25), rankNamesArray[6], "fntSuggestWhite");
		GUI.Label(new Rect(367, 140, 136, 25), rankNamesArray[7], "fntSuggestWhite");
		GUI.Label(new Rect(523, 140, 136, 25), rankNamesArray[8], "fntSuggestWhite");
		GUI.Label(new Rect(680, 140, 136, 25), rankNamesArray[9], "fntSuggestWhite");
		GUI.Label(new Rect(106, 90, 76, 25), StartGame.str_OwnedPercent, "fntLightBlue");
		GUI.Label(new Rect(260, 90, 76, 25), StartGame.str_OwnedPercent, "fntLightBlue");
		GUI.Label(new Rect(420, 90, 76, 25), StartGame.str_OwnedPercent, "fntLightBlue");
		GUI.Label(new Rect(574, 90, 76, 25), StartGame.str_OwnedPercent, "fntLightBlue");
		GUI.Label(new Rect(732, 90, 76, 25), StartGame.str_OwnedPercent, "fntLightBlue");
		GUI.Label(new Rect(106, 173, 76, 25), StartGame.str_OwnedPercent, "fntLightBlue");
		GUI.Label(new Rect(260, 173, 76, 25), StartGame.str_OwnedPercent, "fntLightBlue");
		GUI.Label(new Rect(420, 173, 76, 25), StartGame.str_OwnedPercent, "fntLightBlue");
		GUI.Label(new Rect(574, 173, 76, 25), StartGame.str_OwnedPercent, "fntLightBlue");
		GUI.Label(new Rect(732, 173, 76, 25), StartGame.str_OwnedPercent, "fntLightBlue");
		GUI.Label(new Rect(135, 105, 50, 32), percentOwned[0] + "%", "fntValuesWhite");
		GUI.Label(new Rect(297, 105, 50, 32), percentOwned[1] + "%", "fntValuesWhite");
		GUI.Label(new Rect(450, 105, 50, 32), percentOwned[2] + "%", "fntValuesWhite");
		GUI.Label(new Rect(603, 105, 50, 32), percentOwned[3] + "%", "fntValuesWhite");
		GUI.Label(new Rect(770, 105, 50, 32), percentOwned[4] + "%", "fntValuesWhite");

		GUI.Label(new Rect(135, 186, 50, 32), percentOwned[5] + "%", "fntValuesWhite");
		GUI.Label(new Rect(297, 186, 50, 32), percentOwned[6] + "%", "fntValuesWhite");
		GUI.Label(new Rect(450, 186, 50, 32), percentOwned[7] + "%", "fntValuesWhite");
		GUI.Label(new Rect(603, 186, 50, 32), percentOwned[8] + "%", "fntValuesWhite");
		GUI.Label(new Rect(770, 186, 50, 32), percentOwned[9] + "%", "fntValuesWhite");
		// Each slot button passes that position's illustration number and a fixed marker colour.
		// The colour goes with the screen slot, not with the skipper.
		if (GUI.Button(new Rect(50, 80, 146, 58), string.Empty, "SkipperWindowSelect"))
			showPropertiesForSkipper(rankCountArray[0], Color.cyan);
		if (GUI.Button(new Rect(207, 80, 146, 58), string.Empty, "SkipperWindowSelect"))
			showPropertiesForSkipper(rankCountArray[1], Color.green);
		if (GUI.Button(new Rect(364, 80, 146, 58), string.Empty, "SkipperWindowSelect"))
			showPropertiesForSkipper(rankCountArray[2], Color.magenta);
		if (GUI.Button(new Rect(520, 80, 146, 58), string.Empty, "SkipperWindowSelect"))
			showPropertiesForSkipper(rankCountArray[3], Color.blue);
		if (GUI.Button(new Rect(678, 80, 146, 58), string.Empty, "SkipperWindowSelect"))
			showPropertiesForSkipper(rankCountArray[4], Color.white);
		if (GUI.Button(new Rect(50, 160, 146, 58), string.Empty, "SkipperWindowSelect"))
			showPropertiesForSkipper(rankCountArray[5], Color.yellow);
		if (GUI.Button(new Rect(207, 160, 146, 58), string.Empty, "SkipperWindowSelect"))
			showPropertiesForSkipper(rankCountArray[6], Color.gray);
		if (GUI.Button(new Rect(364, 160, 146, 58), string.Empty, "SkipperWindowSelect"))
			showPropertiesForSkipper(rankCountArray[7], new Color(0.3f, 0.2f, 1));
		if (GUI.Button(new Rect(520, 160, 146, 58), string.Empty, "SkipperWindowSelect"))
			showPropertiesForSkipper(rankCountArray[8], new Color(1, 0.5f, 0.2f));
		if (GUI.Button(new Rect(678, 160, 146, 58), string.Empty, "SkipperWindowSelect"))
			showPropertiesForSkipper(rankCountArray[9], Color.red);
	}
	
	/// <summary>
	/// showSkippersStats
	/// </summary>
	public virtual IEnumerator showSkippersStats()
	{
		m_StatsWindowRect = new Rect(Screen.width * 0.5f - 434, Screen.height * 0.5f - 272, 868, 544);
		// Ranking must come before the percentages, because getPercent reads the sorted
		// rankCountArray.
		sortRanking();
		calculatePercentOwned();
		Simulation._mapObjects.SetActiveRecursively(true);
		Simulation.MapSignControl_inst.SetFlashingObjects();
		// The stats camera is turned on one frame after the map objects are activated.
		yield return null;
		Simulation._cameraStats.active = true;
		Simulation.HUDTop_inst.map = 1;
		Simulation.HUDTop_inst.forecast = 1;
		Simulation.HUDTop_inst.rank = 1;
		Simulation.HUDTop_inst.sell = 1;
		Simulation.HUDTop_inst.skipper_stat = 2;
		Simulation.HUDTop_inst.property = 1;
		Simulation.HUDTop_inst.boat = 1;
		Simulation.HUDTop_inst.treasure = 1;
		Simulation.HUDTop_inst.expenses = 1;
		currentTab = Tab3.SkippersStats;
	}
	
	/// <summary>
	/// calculatePercentOwned
	/// </summary>
	public virtual void calculatePercentOwned()
	{
		// Total is the number of captain property entries plus the player's owned count, and every
		// slot's share is taken of that same total.
		percentOwned = new int[10];
		int total = Simulation._portsCaptainsProperties.Count + int.Parse(Simulation._ownedProperties);
		percentOwned[0] = getPercent(0, total);
		percentOwned[1] = getPercent(1, total);
		percentOwned[2] = getPercent(2, total);
		percentOwned[3] = getPercent(3, total);
		percentOwned[4] = getPercent(4, total);
		percentOwned[5] = getPercent(5, total);
		percentOwned[6] = getPercent(6, total);
		percentOwned[7] = getPercent(7, total);
		percentOwned[8] = getPercent(8, total);
		percentOwned[9] = getPercent(9, total);
	}
	
	/// <summary>
	/// getPercent
	/// </summary>
	/// <param name='id'>
	/// the id of the skipper.
	/// </param>
	/// <param name='total'>
	/// Total of owned properties by skippers.
	/// </param>
	public virtual int getPercent(int id, int total)
	{
		// Illustration numbers above 8 are the player's entries (9 or 10), which use the player's
		// owned count. The other numbers index _captainsProps. The percentage uses integer
		// division, so it is truncated: for example, 3 of 7 gives 42.
		int skipper = int.Parse(rankCountArray[id]);
		if (skipper > 8)
			return Mathf.CeilToInt(int.Parse(Simulation._ownedProperties) * 100 / total);
		else
			return Mathf.CeilToInt(Simulation._captainsProps[skipper] * 100 / total);
	}
	
	/// <summary>
	/// showPropertiesForSkipper
	/// </summary>
	/// <param name='skipperId'>
	/// Skipper identifier.
	/// </param>
	/// <param name='col'>
	/// res color of the instantiated skipper objects.
	/// </param>
	public virtual void showPropertiesForSkipper(string skipperId, Color col)
	{
		// Replaces the map markers with one marker per property of the chosen skipper, tinted col.
		// Null entries are skipped when clearing, so markers destroyed elsewhere do no harm.
		int skipper = int.Parse(skipperId);
		List<Vector3> portsPos = new List<Vector3>();
		Simulation._click_snd.GetComponent<AudioSource>().Play();
		if (propsInstantiated != null)
		{
			for (int i = 0; i < propsInstantiated.Count; i++)
			{
				if (propsInstantiated[i] == null)
					continue;
				Destroy(propsInstantiated[i]);
			}
		}
		propsInstantiated = new List<GameObject>();
		// For the player, the ports come from _owned3. For the other skippers,
		// _portsCaptainsProperties entries whose y equals the skipper number are used, and x holds
		// the port index.
		if (skipper > 8)
		{
			for (int i = 0; i < Simulation._owned3.Count; i++)
			{
				Vector3 targetPos = Simulation.MapSignControl_inst.portSigns[Simulation._owned3[i]].transform.position;
				// Each marker is placed at its port sign's x and z at a fixed height of -405,
				// rotated -90 degrees about x.
				targetPos.y = -405;
				GameObject go = Instantiate(propPrefab, targetPos, Quaternion.Euler(-90, 0, 0)) as GameObject;
				go.renderer.material.color = col;
				propsInstantiated.Add(go);
				portsPos.Add(targetPos);
			}
		}
		else
		{
			for (int i = 0; i < Simulation._portsCaptainsProperties.Count; i++)
			{
				if (Simulation._portsCaptainsProperties[i].y == skipper)
				{
					Vector3 targetPos = Simulation.MapSignControl_inst.portSigns[(int)Simulation._portsCaptainsProperties[i].x].transform.position;
					targetPos.y = -405;
					GameObject go = Instantiate(propPrefab, targetPos, Quaternion.Euler(-90, 0, 0)) as GameObject;
					go.renderer.material.color = col;
					propsInstantiated.Add(go);
					portsPos.Add(targetPos);
				}
			}
		}
	}
	
	/// <summary>
	/// Tab_Treasure
	/// </summary>
	public virtual void Tab_Treasure()
	{
		GUI.Label(new Rect(165, 64, 200, 25), StartGame.str_TreasureQuest, "fntWhiteCenter");		
		GUI.Label(new Rect(55, 433, 530, 62), suggest, "fntSuggestWhite");
		GUI.Label(new Rect(47, 135, 340, 225), treasure_txt, "fntSuggestWhite");
		GUI.Label(new Rect(47, 375, 450, 30), moneyStr, "fntSuggestWhite");
		GUI.DrawTexture(new Rect(57, 125, 520, 258), treasure_pic, ScaleMode.ScaleToFit);
		// While a treasure hunt is running, the window is read-only: the text and picture are
		// drawn, but the accept and skip buttons are not.
		if (Simulation._mode_treasure)
			return;
		else if (GUI.Button(new Rect(180, 490, 82, 82), string.Empty, "bidAcceptButton"))
		{
			Simulation._click_snd.GetComponent<AudioSource>().Play();
			// Accepting sets a random treasure position, closes the HUD, then starts the hunt, in
			// that order.
			Simulation.Treasure_inst.StartCoroutine(Simulation.Treasure_inst.setRandomTreasurePosition());
			closeHUD();
			Simulation.Treasure_inst.goForTreasure();
		}
		else if (GUI.Button(new Rect(380, 490, 82, 82), string.Empty, "bidSkipButton"))
		{
			Simulation._click_snd.GetComponent<AudioSource>().Play();
			closeHUD();
		}
	}
	
	/// <summary>
	/// showTreasure
	/// </summary>
	public virtual IEnumerator showTreasure()
	{
		// Fills the gear strings first, because getSuggestions reads them.
		tr_divingGearStr = Simulation._divingGear.ToString();
		int moreGear = 600 - Simulation._divingGear;
		int divingGearMoney = moreGear * 2;
		tr_divingGearMoneyStr = divingGearMoney + StartGame.moneySymbol;
		// A new offer is made only outside a hunt: the story index moves forward and wraps to 0
		// after the last picture (-1 starts at 0), and a new reward from 1200 to 2999 is drawn.
		// During a hunt, the same story and reward are shown again.
		if (!Simulation._mode_treasure)
		{
			if (Simulation._treasureStoriesIndex == -1)
				Simulation._treasureStoriesIndex = 0;
			else
			{
				Simulation._treasureStoriesIndex++;
				if (Simulation._treasureStoriesIndex == Simulation.Treasure_inst.treasurePics.Length)
					Simulation._treasureStoriesIndex = 0;
			}
			AudioSource.PlayClipAtPoint(bongoTreasure_snd, Vector3.zero);
			Simulation._treasureMoney = UnityEngine.Random.Range(1200, 3000);
		}
		moneyStr = string.Format(StartGame.str_treasureGain, Simulation._treasureMoney + StartGame.moneySymbol);
		treasure_txt = Simulation.Treasure_inst.pickTreasureText();
		treasure_pic = Simulation.Treasure_inst.pickTreasurePic();
		getSuggestions();
		m_TreasWindowRect = new Rect(Screen.width * 0.5f - 326.5f, Screen.height * 0.5f - 264.5f, 653, 570);
		Simulation.HUDTop_inst.map = 1;
		Simulation.HUDTop_inst.forecast = 1;
		Simulation.HUDTop_inst.rank = 1;
		Simulation.HUDTop_inst.sell = 1;
		Simulation.HUDTop_inst.skipper_stat = 1;
		Simulation.HUDTop_inst.property = 1;
		Simulation.HUDTop_inst.boat = 1;
		Simulation.HUDTop_inst.treasure = 2;
		Simulation.HUDTop_inst.expenses = 1;
		// Waits one frame before switching the tab.
		yield return null;
		currentTab = Tab3.Treasure;
	}
	
	/// <summary>
	/// getSuggestions
	/// </summary>
	public virtual void getSuggestions()
	{
		// Builds the advice text from the gear level: none, partial (current amount and refill
		// cost), or full at 600. The radar hint is always added at the end.
		suggest = string.Empty;
		if (Simulation._divingGear == 0)
			suggest += StartGame.str_nohaveGear;
		else if (Simulation._divingGear < 600)
		{
			suggest += string.Format(StartGame.str_notenoughGear, tr_divingGearStr);
			suggest += string.Format(StartGame.str_fillGear, tr_divingGearMoneyStr);
		}
		else
			suggest += string.Format(StartGame.str_haveGear, 600);
		suggest += StartGame.str_treasureFollowRadar;
	}

	/// <summary>
	/// Tab_Forecast
	/// </summary>
	public virtual void Tab_Forecast()
	{
		weather_str = StartGame.str_Day + Simulation._dayNum + "  " + TimeOfDay._TimeOfDay_text;
		GUI.Label(new Rect(270, 61, 150, 25), weather_str, "fntWhite");

		GUI.Label(new Rect(90, 95, 150, 25), StartGame.str_HourCurrent, "fntWhite");
		GUI.Label(new Rect(226, 95, 150, 25), next_1hour, "fntWhite");
		GUI.Label(new Rect(380, 95, 150, 25), next_2hour, "fntWhite");
		GUI.Label(new Rect(523, 95, 150, 25), next_3hour, "fntWhite");

		// A storm forces the current speed to 40, which is above the rainy threshold.
		if (Simulation._mode_storm)
			ind = 40;
		else
			ind = TimeOfDay._weatherForecastSpeed[hrs[0]];

		// Wind speed picks the icon: below 23 sunny, 23 to 32 cloudy, otherwise rainy. For
		// example, 28 shows cloudy.
		if (ind < 23)
			GUI.DrawTexture(new Rect(75, 135, 94, 84), weatherSunny);
		else if (ind < 33)
			GUI.DrawTexture(new Rect(75, 135, 94, 84), weatherCloudy);
		else
			GUI.DrawTexture(new Rect(75, 135, 94, 84), weatherRainy);
		GUI.Label(new Rect(80, 330, 150, 25), ind + StartGame.str_knots, "fntWhite");

		ind = TimeOfDay._weatherForecastSpeed[hrs[1]];
		if (ind < 23)
			GUI.DrawTexture(new Rect(205, 135, 94, 84), weatherSunny);
		else if (ind < 33)
			GUI.DrawTexture(new Rect(205, 135, 94, 84), weatherCloudy);
		else
			GUI.DrawTexture(new Rect(205, 135, 94, 84), weatherRainy);
		GUI.Label(new Rect(220, 330, 150, 25), ind + StartGame.str_knots, "fntWhite");

		ind = TimeOfDay._weatherForecastSpeed[hrs[2]];
		if (ind < 23)
			GUI.DrawTexture(new Rect(352, 135, 94, 84), weatherSunny);
		else if (ind < 33)
			GUI.DrawTexture(new Rect(352, 135, 94, 84), weatherCloudy);
		else
			GUI.DrawTexture(new Rect(352, 135, 94, 84), weatherRainy);
		GUI.Label(new Rect(370, 330, 150, 25), ind + StartGame.str_knots, "fntWhite");

		ind = TimeOfDay._weatherForecastSpeed[hrs[3]];
		if (ind < 23)
			GUI.DrawTexture(new Rect(495, 135, 94, 84), weatherSunny);
		else if (ind < 33)
			GUI.DrawTexture(new Rect(495, 135, 94, 84), weatherCloudy);
		else
			GUI.DrawTexture(new Rect(495, 135, 94, 84), weatherRainy);
		GUI.Label(new Rect(514, 330, 150, 25), ind + StartGame.str_knots, "fntWhite");

		// Each wind dial draws the fixed face, saves GUI.matrix, rotates around (40, 42), the
		// center of the 80 by 84 needle, draws the needle, and restores the matrix so the rotation
		// does not affect later drawing.
		GUI.BeginGroup(new Rect(82, 238, 500, 85));
		Matrix4x4 tmpMatrixWindAngle = GUI.matrix;
		ind = TimeOfDay._weatherForecastAngle[hrs[0]];
		GUI.DrawTexture(new Rect(0, 1, 80, 84), WindAngle);
		GUIUtility.RotateAroundPivot(ind, new Vector2(40, 42));
		GUI.DrawTexture(new Rect(0, 0, 80, 84), WindAngleRotated);
		GUI.matrix = tmpMatrixWindAngle;
		GUI.EndGroup();

		GUI.BeginGroup(new Rect(215, 238, 600, 85));       
		tmpMatrixWindAngle = GUI.matrix;
		ind = TimeOfDay._weatherForecastAngle[hrs[1]];
		GUI.DrawTexture(new Rect(0, 1, 80, 84), WindAngle);
		GUIUtility.RotateAroundPivot(ind, new Vector2(40, 42));
		GUI.DrawTexture(new Rect(0, 0, 80, 84), WindAngleRotated);
		GUI.matrix = tmpMatrixWindAngle;
		GUI.EndGroup();

		GUI.BeginGroup(new Rect(361, 238, 600, 85));
		tmpMatrixWindAngle = GUI.matrix;
		ind = TimeOfDay._weatherForecastAngle[hrs[2]];
		GUI.DrawTexture(new Rect(0, 1, 80, 84), WindAngle);
		GUIUtility.RotateAroundPivot(ind, new Vector2(40, 42));
		GUI.DrawTexture(new Rect(0, 0, 80, 84), WindAngleRotated);
		GUI.matrix = tmpMatrixWindAngle;
		GUI.EndGroup();

		GUI.BeginGroup(new Rect(505, 238, 600, 85));
		tmpMatrixWindAngle = GUI.matrix;
		ind = TimeOfDay._weatherForecastAngle[hrs[3]];
		GUI.DrawTexture(new Rect(0, 1, 80, 84), WindAngle);
		GUIUtility.RotateAroundPivot(ind, new Vector2(40, 42));
		GUI.DrawTexture(new Rect(0, 0, 80, 84), WindAngleRotated);
		GUI.matrix = tmpMatrixWindAngle;
		GUI.EndGroup();
	}
	
	/// <summary>
	/// showForecast
	/// </summary>
	public virtual void showForecast()
	{
		m_ForecastWindowRect = new Rect(Screen.width * 0.5f - 326.5f, Screen.height * 0.5f - 263.5f, 653, 527);
		hrs = new int[4];
		// The next three hours wrap past 23 to 0. For example, at hour 22 the table is 22, 23, 0,
		// 1, and the labels read 23:00, 00:00, 01:00.
		hrs[0] = TimeOfDay._TimeOfDay_Hour;
		ind = TimeOfDay._TimeOfDay_Hour + 1;
		if (ind > 23)
			ind = 0;
		hrs[1] = ind;
		next_1hour = string.Format("{0:00}:{1:00}", ind, 0);
		ind += 1;
		if (ind > 23)
			ind = 0;
		hrs[2] = ind;
		next_2hour = string.Format("{0:00}:{1:00}", ind, 0);
		ind += 1;
		if (ind > 23)
			ind = 0;
		hrs[3] = ind;
		next_3hour = string.Format("{0:00}:{1:00}", ind, 0);
		Simulation.HUDTop_inst.map = 1;
		Simulation.HUDTop_inst.forecast = 2;
		Simulation.HUDTop_inst.rank = 1;
		Simulation.HUDTop_inst.sell = 1;
		Simulation.HUDTop_inst.skipper_stat = 1;
		Simulation.HUDTop_inst.property = 1;
		Simulation.HUDTop_inst.boat = 1;
		Simulation.HUDTop_inst.treasure = 1;
		Simulation.HUDTop_inst.expenses = 1;
		currentTab = Tab3.Forecast;
	}
	
	/// <summary>
	/// closeHUD
	/// </summary>
	public virtual void closeHUD()
	{
		// Undoes what showMap and showSkippersStats turned on: the map objects, the stats camera,
		// the drag cursor and the boat's Map component. The Map component is only touched if the
		// boat still exists.
		Simulation._mapObjects.SetActiveRecursively(false);
		Simulation._mapMoverObjects.SetActiveRecursively(false);
		Simulation._cameraStats.active = false;
		Cursor.cursorImage = cursorImagePoint;
		if (Simulation._boat != null)
			Simulation._boat.GetComponent<Map>().enabled = false;
		// Clearing the focus flag stops any camera glide still running.
		mapFocus = false;
		if (propsInstantiated != null)
		{
			for (int i = 0; i < propsInstantiated.Count; i++)
				Destroy(propsInstantiated[i]);
		}
		// None matches no window case in OnGUI, so no window is drawn until a show method runs
		// again.
		currentTab = Tab3.None;
	}
	
}
