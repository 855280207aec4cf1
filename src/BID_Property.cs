/*
 * Runs a property auction screen drawn with Unity's immediate-mode GUI. showInfo is the entry
 * point: it stores the chosen property, owner and port, reads price and reputation data from
 * Simulation's static tables, draws up to three rival skippers with random bids, works out the bid
 * the player needs to tie the best rival, builds advice text and switches to the Buying tab. Those
 * steps must run in that order, because each one reads fields the previous one wrote. The skip and
 * accept buttons settle the auction by rewriting ownership records, reputations, port reputation
 * and the player's money in Simulation. A result window then appears, and its OK button
 * deactivates the whole GameObject.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// OnGUI picks what to draw from these values: None draws nothing, Buying draws the auction page
/// and PropertyResult draws the outcome window.
/// </summary>
public enum Tab2 {None, Buying, PropertyResult};

[System.Serializable]
public class BID_Property : MonoBehaviour 
{
	/// <summary>
	/// showInfo sets this to Buying, the two result methods set it to PropertyResult, and closeHUD
	/// resets it to None.
	/// </summary>
	public Tab2 currentTab;
	private string dayNum;
	private string formattedTime;
	private int propertyId;
	/// <summary>
	/// Holds the current owner's index in Simulation's captain tables, or -1 when no skipper owns
	/// the property. The -1 case skips the owner lookup and, after the sale, raises port reputation
	/// instead of stripping an old owner.
	/// </summary>
	private int captainId;
	private int portId;
	private Texture2D propertyPic;
	private int propertyFile;
	private string bidPropertyStr;
	private string propertiesOwnedStr;
	private string estimatedRentStr;
	private string ownerStr;
	/// <summary>
	/// Holds the port's reputation from Simulation. It marks up the asking price, chooses the rank
	/// title image and selects several of the suggestion lines.
	/// </summary>
	private int townrep;
	private string townName;
	private string suggestion;
	/// <summary>
	/// Set from 1 to 4. The drawing and scoring code only tests &gt;1 and &gt;2, so the values 3
	/// and 4 both give three rivals.
	/// </summary>
	private int totalBidders;
	private int bidder_id1;
	private int bidder_id2;
	private int bidder_id3;
	private string bidder_name1;
	private string bidder_name2;
	private string bidder_name3;
	private int bidder_rep1;
	private int bidder_rep2;
	private int bidder_rep3;
	private int bidder_repBar1;
	private int bidder_repBar2;
	private int bidder_repBar3;
	/// <summary>
	/// Bids are kept as text for display and parsed back with int.Parse when scores are computed.
	/// </summary>
	private string bidder_bid1;
	private string bidder_bid2;
	private string bidder_bid3;
	private float my_bidder_repBar;
	/// <summary>
	/// Holds either the rounded bid plus the money symbol or exactly StartGame.str_NotEnoughMoney.
	/// Tab_Buying compares against that string to choose both what is shown and what the buttons
	/// do.
	/// </summary>
	private string myBidstr = string.Empty;
	private float myBid;
	/// <summary>
	/// Holds the base purchase cost plus the town markup. It is shown as the actual price and is
	/// the floor for every rival bid.
	/// </summary>
	private int actualBid;
	private string winnerBidder;
	private int bestBid;
	/// <summary>
	/// Holds the winning score, where bid and reputation count half each, truncated to an int.
	/// </summary>
	private int bestBidPercent;
	private int propertiesOwned;
	private int estimatedRent;
	private Rect m_bidResultWindowRect;
	private string resultStr;
	private string actualBidStr;
	private string bestBidStr;
	private string deviationStr;
	private string str_rep;
	public AudioClip click; 
	public Texture2D[] rankTitles;
	public Texture2D backdrop;
	public Texture2D bidder_ribbon;
	private Texture2D rankTitleImg;
	private Texture2D winnerBidderImg;
	private Texture2D bidder1;
	private Texture2D bidder2;
	private Texture2D bidder3;
	public Texture2D bidder_bar;
	public Texture2D my_bidder_bar;
	public GUISkin hudSkin;
	public float ratio_x;
	public float ratio_y;
	/// <summary>
	/// Every Rect in this class uses this 1600x1200 layout space, and OnGUI scales it to the real
	/// screen.
	/// </summary>
	private float nativeHorizontalResolution = 1600f;
	private float nativeVerticalResolution = 1200f;
	
	
	
	/// <summary>
	/// The ratios are computed once, so a later change of screen size does not rescale the GUI.
	/// </summary>
	public IEnumerator Start ()
	{
		ratio_x = Screen.width / nativeHorizontalResolution;
		ratio_y = Screen.height / nativeVerticalResolution;
		yield break;
	}
	
	public void OnGUI()
	{	
		// Scales the whole GUI from the design size to the screen. For example, on an 800x600
		// screen both ratios are 0.5, so a Rect placed at (974, 300) appears at (487, 150).
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(ratio_x, ratio_y, 1f));
		GUI.skin = hudSkin;
		
		// The matrix and skin are already set, but while paused nothing is drawn and no button can
		// be pressed.
		if(Pause._IsGamePaused)
			return;
		
		switch(currentTab)
		{
		case Tab2.None : 
			break;		
		case Tab2.Buying : 
			Tab_Buying();
			break;
		case Tab2.PropertyResult : 
			// Window id 0 matches the GUI.FocusWindow(0) call in Tab_Selection. The lambda ignores
			// the id it receives.
			GUI.Window(0, m_bidResultWindowRect, windowId => Tab_Selection(), string.Empty, "bgBookResult" ); 
			break;
		}
	}
	
	/// <summary>
	/// property, owner and port are used as indexes into Simulation's arrays, so they must be valid
	/// there; owner may also be -1 for an unowned property.
	/// </summary>
	public void showInfo(int property, Texture2D picture, int pictureFile, int owner, int port)
	{ 
		propertyId = property;
		propertyPic = picture;
		propertyFile = pictureFile;
		captainId = owner;
		portId = port;
		 
		dayNum = StartGame.str_Day+Simulation._dayNum;
		// Unity's integer Random.Range excludes its upper bound, so this yields 1 to 4.
		totalBidders = Random.Range(1,5);  // number of skippers bidding
		getBidProperty();  // get info about property
		getBidderInfo();
 		calculateMyBid();
		suggestion = getSuggestions();	
		
		// Sets the top HUD's flags while the auction is open: property gets 2, skipper_stat gets
		// 0, and the rest get 1.
		Simulation.HUDTop_inst.map = 1;
		Simulation.HUDTop_inst.forecast = 1;
		Simulation.HUDTop_inst.rank = 1;
		Simulation.HUDTop_inst.sell = 1;
		Simulation.HUDTop_inst.skipper_stat = 0;
		Simulation.HUDTop_inst.property = 2;
		Simulation.HUDTop_inst.boat = 1;
		Simulation.HUDTop_inst.treasure = 1;
		Simulation.HUDTop_inst.expenses = 1;
	       		
		// The tab is switched last, so the first Buying frame sees fully prepared data.
		currentTab = Tab2.Buying;
	}
	 
	/// <summary>
	/// Redrawn on every OnGUI call in 1600x1200 layout space. Each rival row sits 100 units below
	/// the previous one.
	/// </summary>
	public void Tab_Buying()
	{
		GUI.DrawTexture(new Rect(0, 0, 1600, 1200), backdrop);
		GUI.DrawTexture(new Rect(974, 300, 560, 350), propertyPic, ScaleMode.StretchToFill);  // image of property
		GUI.Label(new Rect(980, 138, 250, 30), bidPropertyStr + StartGame.str_ForSale, "fntWhite");
		
		GUI.Label(new Rect(73, 155, 250, 30), dayNum, "fntYellowCenter");  // day 
		GUI.Label(new Rect(73, 207, 250, 30), bidPropertyStr, "fntWhiteBoldCenter");	// name of property
		GUI.Label(new Rect(73, 255, 250, 30), townName, "fntYellowCenter");  // name of town/port property is at
		GUI.Label(new Rect(60, 287, 200, 30), StartGame.str_owner, "fntLightBlue");	// "owner"
		GUI.Label(new Rect(60, 325, 200, 30), StartGame.str_SimilarProperties, "fntLightBlue"); // "similar property count titleBar"
		GUI.Label(new Rect(60, 363, 200, 30), StartGame.str_EstimatedRent, "fntLightBlue"); // "Estimated Rent titleBar"
		GUI.Label(new Rect(60, 400, 200, 30), StartGame.str_TownRep, "fntLightBlue"); // "Petty tyrant titleBar"
		GUI.Label(new Rect(100, 295, 240, 30), ownerStr, "fntValuesWhite"); // owner value
		GUI.Label(new Rect(100, 333, 240, 30), propertiesOwnedStr, "fntValuesWhite"); // similar property owned value
		GUI.Label(new Rect(100, 370, 240, 30), estimatedRentStr, "fntValuesWhite");   // estimated rent value
		GUI.DrawTexture(new Rect(228, 403, 115, 25), rankTitleImg);  // petty tryant image
		
		GUI.Label(new Rect(62, 460, 200, 30), StartGame.str_Bids, "fntWhite");	// "bids"
	    
		GUI.Label(new Rect(60, 820, 200, 30), StartGame.str_MyReputation, "fntWhite"); 
		GUI.DrawTexture(new Rect(48, 850, 303, 7), my_bidder_bar, ScaleMode.StretchToFill);
		// Draws the player's reputation bar over the full 303-unit background, with a width taken
		// from my_bidder_repBar.
		GUI.DrawTexture(new Rect(48, 850, my_bidder_repBar, 7), bidder_bar, ScaleMode.StretchToFill);
		
		GUI.DrawTexture(new Rect(48, 500, 303, 88), bidder_ribbon);	
		GUI.DrawTexture(new Rect(52, 490, 86, 86), bidder1);   // bidder 1 image
		GUI.Label(new Rect(80, 525, 258, 30), bidder_name1, "fntValuesWhite");	// name of bidder 
		GUI.DrawTexture(new Rect(48, 581, bidder_repBar1, 7), bidder_bar, ScaleMode.StretchToFill); // bidder reputation
		GUI.Label(new Rect(198, 555, 140, 30), bidder_bid1 + StartGame.moneySymbol, "fntValuesWhite"); // bidder's bid
		if(totalBidders>1)
		{
			GUI.DrawTexture(new Rect(48, 600, 303, 88), bidder_ribbon);	
			GUI.DrawTexture(new Rect(52, 590, 86, 86), bidder2);   // bidder 2 image
			GUI.Label(new Rect(80, 625, 258, 30), bidder_name2, "fntValuesWhite");	// name of bidder 
			GUI.DrawTexture(new Rect(48, 681, bidder_repBar2, 7), bidder_bar, ScaleMode.StretchToFill); // bidder reputation
			GUI.Label(new Rect(198, 655, 140, 30), bidder_bid2 + StartGame.moneySymbol, "fntValuesWhite"); // bidder's bid
		}
		if(totalBidders>2)
		{
			GUI.DrawTexture(new Rect(48, 700, 303, 88), bidder_ribbon);	
			GUI.DrawTexture(new Rect(52, 690, 86, 86), bidder3);   // bidder 3 image
			GUI.Label(new Rect(80, 725, 258, 30), bidder_name3, "fntValuesWhite");	// name of bidder
			GUI.DrawTexture(new Rect(48, 781, bidder_repBar3, 7), bidder_bar, ScaleMode.StretchToFill); // bidder reputation
			GUI.Label(new Rect(198, 755, 140, 30), bidder_bid3 + StartGame.moneySymbol, "fntValuesWhite"); // bidder's bid
		}
		
		GUI.Label(new Rect(766, 1085, 200, 25), StartGame.str_MyBid, "fntWhiteBoldCenter"); // "My Bid"
		// When the player cannot afford the bid, the suggestion text is hidden and the bid slot
		// shows the red message instead.
		if(myBidstr!=StartGame.str_NotEnoughMoney)
		{
			GUI.Label(new Rect(435, 945, 840, 120), suggestion, "fntSuggestWhite");
			GUI.Label(new Rect(766, 1125, 200, 25), myBidstr, "fntWhiteBoldCenter"); // my final bid value
		}
		else
			GUI.Label(new Rect(766, 1125, 200, 25), StartGame.str_NotEnoughMoney, "fntValuesRed");  // my final bid value
		
		// Skip is tested first, and accept is an else-if, so at most one button acts per frame. An
		// affordable skip runs showBidResults_FAIL and a rival wins. An unaffordable bid makes
		// either button close the screen without changing Simulation.
		if(GUI.Button(new Rect(958, 1080, 82, 82), string.Empty, "bidSkipButton") )	
		{
			AudioSource.PlayClipAtPoint(click, Vector3.zero);
			if(myBidstr!=StartGame.str_NotEnoughMoney)
				showBidResults_FAIL();
			else
				closeHUD();
		}
		else if(GUI.Button(new Rect(676, 1080, 82, 82), string.Empty, "bidAcceptButton") )	
		{
			AudioSource.PlayClipAtPoint(click, Vector3.zero);
			if(myBidstr!=StartGame.str_NotEnoughMoney)
				showBidResults_WIN();
			else
				closeHUD();
		}
	}
	
	/// <summary>
	/// Fills the owner, town, price, rent and rank fields. It must run before getBidderInfo, which
	/// floors rival bids at actualBid.
	/// </summary>
	public void getBidProperty()
	{
		if(captainId==-1) 
			ownerStr = StartGame.str_ownerNone; 
		else 
			ownerStr = Simulation._captains[captainId]+" ("+Simulation._captainsProps[captainId]+")";  // owner
		
		townName = Simulation._ports[portId]; // port where property is
		townrep = Simulation._portsReputation[portId];  // reputation of town
		bidPropertyStr = Simulation._properties[propertyId]; // property name
		actualBid = Simulation._propertiesCost[propertyId];  // property purchase cost
		
		int townBid = 0;
		// The markup is ceil(cost × 0.5 × townrep / 10). For example, cost 1000 and townrep 4 add
		// 200, giving 1200. A reputation of 10 adds 50%.
		if(townrep>0)	//if reputation >0, add amount to base price
			townBid = Mathf.CeilToInt(actualBid*0.5f*townrep/10);
		actualBid = actualBid + townBid;
		actualBidStr = actualBid.ToString()+StartGame.moneySymbol;
		
		
		propertiesOwned = Simulation._propertiesSimilarOwned[propertyId];  // properties of same type
		propertiesOwnedStr = propertiesOwned.ToString();
		// The rent estimate is asked for with one more than the port's reputation.
		estimatedRent = Simulation.Functions_inst.calculatePriceForRent(propertyId, townrep+1);  // estimated rent
		estimatedRentStr = estimatedRent.ToString();
		
		// Bands are 0–1, 2–3, 4–5, 6–7 and 8–9, with 10 or more using index 5, so rankTitles needs
		// at least six textures.
		if(townrep<2)
			rankTitleImg = rankTitles[0];
		else if (townrep<4)
			rankTitleImg = rankTitles[1];
		else if (townrep<6)
			rankTitleImg = rankTitles[2];
		else if (townrep<8)
			rankTitleImg = rankTitles[3];
		else if (townrep<10)
			rankTitleImg = rankTitles[4];
		else 
			rankTitleImg = rankTitles[5];
		
	}
	
	/// <summary>
	/// Replaces Simulation._bidders with a new list of one to three distinct rival ids and loads
	/// each rival's portrait from Resources/skippers.
	/// </summary>
	public void getBidderInfo()
	{
		Simulation._bidders = new System.Collections.Generic.List<int>();
		// Ids run from 0 to 8, separate from the 9 and 10 that showBidResults_WIN loads for the
		// player. Each loop redraws until the id differs from the owner and from earlier rivals.
		Simulation._bidders.Add( Random.Range(0, 9) );  
		while(Simulation._bidders[0] == captainId)
			Simulation._bidders[0] = Random.Range(0, 9);
		bidder_id1 = Simulation._bidders[0];
		bidder1 = Resources.Load("skippers/"+Simulation._bidders[0].ToString()) as Texture2D;  // ideally bidders shouldn't reoccur
		if(totalBidders>1)
		{
			Simulation._bidders.Add( Random.Range(0, 9) );  
			while(Simulation._bidders[1] == Simulation._bidders[0] || Simulation._bidders[1] == captainId)
				Simulation._bidders[1] = Random.Range(0, 9);
			bidder_id2 = Simulation._bidders[1];
			bidder2 = Resources.Load("skippers/"+Simulation._bidders[1].ToString()) as Texture2D;
		}
		if(totalBidders>2)
		{
			Simulation._bidders.Add( Random.Range(0, 9) );  
			while(Simulation._bidders[2] == Simulation._bidders[0] || Simulation._bidders[2] == Simulation._bidders[1] || Simulation._bidders[2] == captainId)
				Simulation._bidders[2] = Random.Range(0, 9);
			bidder_id3 = Simulation._bidders[2];
			bidder3 = Resources.Load("skippers/"+Simulation._bidders[2].ToString()) as Texture2D;
		}
		
		// Reputation is scaled by 0.554 to get a bar width; for example, reputation 50 gives 27.7
		// units.
		my_bidder_repBar = Simulation._player_reputation*0.554f;	// standardize rep bar length
		
		// bidder 1, and get their rep bar length and random bid amount
		bidder_name1 = Simulation._captains[bidder_id1] as string; // bidder name = bidder captain name
		bidder_rep1 = Simulation._captainsRep[bidder_id1]; // bidder's reputation
		bidder_repBar1 = (int)(Simulation._captainsRep[bidder_id1]*0.554f);	// reputation image width
		
		// For example, with actualBid 1200 the offset is -200 to 399, and the clamp gives 1200 to
		// 1599. Every negative offset lands exactly on 1200, so about a third of draws bid the
		// floor.
		int temp = actualBid+Random.Range(-200, 400);  // random bid amount
		temp = Mathf.Clamp(temp, actualBid, actualBid+400);
		bidder_bid1 = temp.ToString(); // amount my bidder is bidding
		
		// bidder 2
		if(totalBidders>1)
		{
			bidder_name2 = Simulation._captains[bidder_id2] as string;
			bidder_rep2 = Simulation._captainsRep[bidder_id2];
			bidder_repBar2 = (int)(Simulation._captainsRep[bidder_id2]*0.554f);
			
			temp = actualBid+Random.Range(-200, 400);
			temp = Mathf.Clamp(temp, actualBid, actualBid+400);
			bidder_bid2 = temp.ToString(); 
		}
		// bidder 3
		if(totalBidders>2)
		{
			bidder_name3 = Simulation._captains[bidder_id3] as string;
			bidder_rep3 = Simulation._captainsRep[bidder_id3];
			bidder_repBar3 = (int)(Simulation._captainsRep[bidder_id3]*0.554f);
			
			temp = actualBid+Random.Range(-200, 400);
			temp = Mathf.Clamp(temp, actualBid, actualBid+400);
			bidder_bid3 = temp.ToString(); 
		}
		
	}
	
	
	
	/// <summary>
	/// Scores each rival as bid × 0.5 + reputation × 0.5, takes the highest, and solves for the bid
	/// that gives the player the same score.
	/// </summary>
	public void calculateMyBid()
	{
		float best_1 = 0;
		float best_2 = 0;
		
		// Player money is stored as a string in Simulation and parsed here.
		int myMoney = int.Parse(Simulation._player_money);   // my money
		float bestBid_1 = int.Parse(bidder_bid1)*0.5f + bidder_rep1*0.5f;
		if(totalBidders>1)
			best_1 = int.Parse(bidder_bid2)*0.5f + bidder_rep2*0.5f;
		if(totalBidders>2)
			best_2 = int.Parse(bidder_bid3)*0.5f + bidder_rep3*0.5f;
		
		// pick highest combined bid/rep score
		bestBidPercent = (int)bestBid_1;
		// The >0 checks leave out absent rivals, whose scores stay 0. The strict < means a tie
		// keeps the earlier rival.
		if(bestBidPercent<best_1 && best_1>0)
			bestBidPercent = (int)best_1;
		if(bestBidPercent<best_2 && best_2>0)
			bestBidPercent = (int)best_2;
		
		// This equals 2 × best − player reputation. For example, a rival bid of 1300 with
		// reputation 40 scores 670; with player reputation 60 the result is (670 − 30) / 0.5 =
		// 1280, and 1280 × 0.5 + 30 is again 670.
		myBid = (bestBidPercent - Simulation._player_reputation*0.5f)/0.5f;  // my new bid is (max bid + my little bonus)
		 
		 // If still not enough, then show not enough sign
		if(myBid<myMoney)
			myBidstr = Mathf.CeilToInt(myBid)+StartGame.moneySymbol;
		else
			myBidstr = StartGame.str_NotEnoughMoney;
	}
	
	/// <summary>
	/// Appends advice in fixed sections. Within each else-if chain only the first matching case is
	/// added, and if nothing matches a default line is returned.
	/// </summary>
	public string getSuggestions()
	{
		string suggest = string.Empty; 
		
		int myMoney = int.Parse(Simulation._player_money);
		// Leaving less than 1000 after the bid takes this chain's slot, so the property-count and
		// town lines are not added.
		if(myMoney-1000<myBid)
			suggest = StartGame.str_suggestRent4+"\n";
		else if(propertiesOwned>1)
			suggest = StartGame.str_suggestRent6+"\n";
		else if(townrep>5)
			suggest = StartGame.str_suggestRent6+"\n";
		else if(townrep>2)
			suggest = StartGame.str_suggestRent5+"\n";
		
		// Names the first rival whose reputation is above the player's but by less than 18.
		if(bidder_rep1 > Simulation._player_reputation && Simulation._player_reputation+18>bidder_rep1)
			suggest += string.Format(StartGame.str_suggestRent3, bidder_name1)+"\n";
		else if(totalBidders>1 && bidder_rep2 > Simulation._player_reputation && Simulation._player_reputation+18>bidder_rep2)
			suggest += string.Format(StartGame.str_suggestRent3, bidder_name2)+"\n";
		else if(totalBidders>2 && bidder_rep3 > Simulation._player_reputation && Simulation._player_reputation+18>bidder_rep3)
			suggest += string.Format(StartGame.str_suggestRent3, bidder_name3)+"\n";
		
		// Names the first rival whose reputation is below the player's but by less than 25.
		if(bidder_rep1 < Simulation._player_reputation && bidder_rep1+25>Simulation._player_reputation)
			suggest += string.Format(StartGame.str_suggestRent7,  bidder_name1)+"\n";
		else if(totalBidders>1 && bidder_rep2 < Simulation._player_reputation && bidder_rep2+25>Simulation._player_reputation)
			suggest += string.Format(StartGame.str_suggestRent7, bidder_name2)+"\n";
		else if(totalBidders>2 && bidder_rep3 < Simulation._player_reputation && bidder_rep3+25>Simulation._player_reputation)
			suggest += string.Format(StartGame.str_suggestRent7, bidder_name3)+"\n";
		
		// Town reputation above 5 picks the stronger line, and 1 to 5 the weaker one; 0 adds
		// nothing.
		if(townrep>5)
			suggest += StartGame.str_suggestRent1+Simulation._increaseByTownStr+"\n";
		else if(townrep>0)
			suggest += StartGame.str_suggestRent2+Simulation._increaseByTownStr+"\n";
		
		
		if(propertiesOwned>0)
			suggest += string.Format(StartGame.str_suggestRent8, Simulation._increaseBySimilarStr);
		
		// Every other section either adds nothing or ends its text with a newline, so an empty
		// string means no advice applied.
		if(suggest==string.Empty)
			suggest = StartGame.str_suggestRent9;
		
		return suggest;
	}
	
	// calculate ranking of bidders and display message
	// DISPLAYS PROPERTY WAS NOT WON
	
	public void showBidResults_FAIL()
	{ 
		// The rival with the highest score wins. Each rival is scored 50/50 on bid and reputation,
		// as in calculateMyBid; the initial -1 scores keep absent rivals out.
		int bidWinner;
		
		float b_1 = -1 ;
		float b_2 = -1 ;
		int bb_2 = -1 ;
		int bb_3 = -1 ;
		
		int bb_1 = int.Parse(bidder_bid1);
		if(totalBidders>1)
			bb_2 = int.Parse(bidder_bid2);
		if(totalBidders>2)
			bb_3 = int.Parse(bidder_bid3); 
			
		float max = bb_1*0.5f + bidder_rep1*0.5f;  // total of bid amount and bidder reputation
		if(totalBidders>1)
			b_1 = bb_2*0.5f + bidder_rep2*0.5f;  // total of bid amount and bidder reputation
		if(totalBidders>2)
			b_2 = bb_3*0.5f + bidder_rep3*0.5f;  // total of bid amount and bidder reputation
		
		bestBidPercent = (int)max;
		bestBid = bb_1;
		winnerBidder = bidder_name1;
		winnerBidderImg = bidder1;
		bidWinner = bidder_id1;
		// Strict < with the -1 sentinels means a tie keeps the earlier rival, and absent rivals
		// can never win.
		if(bestBidPercent<b_1 && b_1>0)
		{
			bestBidPercent = (int)b_1;
			bestBid = bb_2;
			winnerBidder = bidder_name2;
			winnerBidderImg = bidder2;
			bidWinner = bidder_id2;
		}
		if(bestBidPercent<b_2 && b_2>0)
		{
			bestBidPercent = (int)b_2;
			bestBid = bb_3;
			winnerBidder = bidder_name3;
			winnerBidderImg = bidder3;
			bidWinner = bidder_id3;
		}
		bestBidStr = bestBid.ToString()+StartGame.moneySymbol;
		
		// add property to winner skipper
		
		Simulation._captainsProps[bidWinner] = Simulation._captainsProps[bidWinner] + 1;
		
		// Each ownership record is a Vector3 of (port, captain, property) indexes stored as
		// floats.
		Simulation._portsCaptainsProperties.Add(new Vector3(portId,  bidWinner, propertyId));
		
		// The winner's reputation change is drawn from 8 to 25, because the upper bound is
		// exclusive.
		Simulation._captainsRep[bidWinner] =  Simulation.Functions_inst.skipperReputation(bidWinner, Simulation._captainsRep[bidWinner], Random.Range(8, 26));
		Debug.Log("@@ ADDED. Skipper:"+winnerBidder+" properties:"+Simulation._captainsProps[bidWinner]+" port:"+portId);
		
		if(captainId==-1)  // if not already owned by skipper, check town reputation
		{ 
			// An unowned property's sale raises its port's reputation by one, capped at 10.
			if(Simulation._portsReputation[portId]<10)
				Simulation._portsReputation[portId] = Simulation._portsReputation[portId]+1;
		}
		else   // else, subtract the property (and reputation)) from the old owner 
		{
			Simulation._captainsProps[captainId] = Simulation._captainsProps[captainId] - 1;
			Simulation._captainsRep[captainId] =  Simulation.Functions_inst.skipperReputation(captainId, Simulation._captainsRep[captainId], Random.Range(-10, -4));
			// Removes only the first record matching port, old owner and property. The float
			// components are compared with int indexes.
			for(int i=0; i<Simulation._portsCaptainsProperties.Count; i++)
			if(Simulation._portsCaptainsProperties[i].x==portId)
			if(Simulation._portsCaptainsProperties[i].y==captainId)
			if(Simulation._portsCaptainsProperties[i].z==propertyId)
			{
				Simulation._portsCaptainsProperties.RemoveAt(i);
				Debug.Log("@@ REMOVED. Skipper:"+captainId+" properties:"+Simulation._captainsProps[captainId]+" port:"+portId);
				// Stops after one removal, so duplicate records survive and the shifted indexes
				// after RemoveAt are never visited.
				break; 
			}
		
		}	
		
		print("TOTAL props="+Simulation._portsCaptainsProperties.Count+"  port reputation="+Simulation._portsReputation[portId]);	
		
		
			
		// decrease PLAYER's reputation ... because I didn't win
		int amount = Random.Range(-18, -9);
		// amount runs from -18 to -10.
		Simulation.Functions_inst.StartCoroutine( Simulation.Functions_inst.playerReputation(amount)); // adjust reputation
		// Shows the loss as a percentage of the player's reputation; for example, an amount of -12
		// with reputation 60 gives 20%.
		int dev = Mathf.CeilToInt(Mathf.Abs(amount)*100/Simulation._player_reputation);
		deviationStr = dev+"%";
		str_rep = StartGame.str_rep_decrease;
		resultStr = StartGame.str_propFail;
		// The result window sits in 1600x1200 layout space, and Tab_Selection's coordinates are
		// relative to it.
		m_bidResultWindowRect = new Rect(477, 300, 647,  610 );
		
		currentTab = Tab2.PropertyResult;
	}
	
	// calculate ranking of bidders and display message
	// DISPLAYS PROPERTY WAS WON
	
	public void showBidResults_WIN()
	{ 
		// calculates the skipper's best rank among the 3 skippers, and proceeds with the highest bid. 
		// Sadly, no matter what bid other skippers place, I must have the highest bid.
		
		bestBid = (int)myBid;  // get my bid
		bestBidStr =  bestBid.ToString()+StartGame.moneySymbol; 
		bestBidPercent = (int)((myBid*0.5f + Simulation._player_reputation*0.5f)/ 100);
		winnerBidder = StartGame._playerName;
		// The player's portrait comes from skippers/9 or skippers/10, depending on _player_hero.
		if(StartGame._player_hero==1)
			winnerBidderImg= Resources.Load("skippers/9") as Texture2D;
		else
			winnerBidderImg= Resources.Load("skippers/10") as Texture2D;
		
		// amount runs from 5 to 15. As in the fail case, the percentage divides it by the player's
		// reputation; for example, 9 with reputation 60 gives 15%.
		int amount = Random.Range(5, 16);
		Simulation.Functions_inst.StartCoroutine( Simulation.Functions_inst.playerReputation(amount)); // adjust reputation
		
		int dev = Mathf.CeilToInt(amount*100/Simulation._player_reputation);
		deviationStr = dev+"%";
		str_rep  = StartGame.str_rep_increase;
		
		// PROPERTIES add this property to Simulation._ownedProperties (also updates # of properties inside)
		Simulation.Functions_inst.addToProperties(propertyId, bestBid, portId, estimatedRent, propertyFile); 
		Debug.Log ("@@ ADDED. Skipper:ME, port:"+portId);  
		
		int aa;
		// Same ownership rule as showBidResults_FAIL: an unowned property raises port reputation,
		// otherwise the old owner loses the property, some reputation and its record.
		if(captainId==-1)  // if not already owned by skipper, check town reputation
		{ 
			if(Simulation._portsReputation[portId]<10)
				Simulation._portsReputation[portId] = Simulation._portsReputation[portId]+1; 
		}
		else  // else, subtract the property (and reputation)) from the old owner 
		{
			Simulation._captainsProps[captainId] = Simulation._captainsProps[captainId] - 1;
			Simulation._captainsRep[captainId] =  Simulation.Functions_inst.skipperReputation(captainId, Simulation._captainsRep[captainId], Random.Range(-10, -4));
			for(aa=0; aa<Simulation._portsCaptainsProperties.Count; aa++)
			if(Simulation._portsCaptainsProperties[aa].x==portId)
			if(Simulation._portsCaptainsProperties[aa].y==captainId)
			if(Simulation._portsCaptainsProperties[aa].z==propertyId)
			{
				Simulation._portsCaptainsProperties.RemoveAt(aa);
				Debug.Log("@@ REMOVED. Skipper:"+captainId+" properties:"+Simulation._captainsProps[captainId]+" port:"+portId);
				break; 
			}
		}
		
		
		// subtract property from by first bidder
		for(aa=0; aa<Simulation._portsCaptainsProperties.Count; aa++)  
		if(Simulation._portsCaptainsProperties[aa].y==bidder_id1)
		{ 
			// Takes the first record owned by the first rival, in any port. That record's port
			// loses one reputation with no lower bound. If the rival owns no record, nothing
			// happens.
			Simulation._portsReputation[(int)Simulation._portsCaptainsProperties[aa].x] = Simulation._portsReputation[(int)Simulation._portsCaptainsProperties[aa].x]-1;
			Simulation._captainsProps[bidder_id1] = Simulation._captainsProps[bidder_id1] - 1;
			// The port is saved before RemoveAt because the record is gone afterwards and the log
			// needs it.
			float removedPort = Simulation._portsCaptainsProperties[aa].x;
			Simulation._portsCaptainsProperties.RemoveAt(aa);
			// The change is drawn from -6 to 0, so the rival's reputation can also stay unchanged.
			Simulation._captainsRep[bidder_id1] =  Simulation.Functions_inst.skipperReputation(bidder_id1, Simulation._captainsRep[bidder_id1], Random.Range(-6, 1));
			Debug.Log ("@@ XTRA-REMOVE. Skipper:"+bidder_id1+" properties:"+Simulation._captainsProps[bidder_id1]+" port:"+removedPort+"  ("+Simulation._portsReputation[(int)removedPort]+")");  
			break; 						
		}
		print("TOTAL props="+Simulation._portsCaptainsProperties.Count+"  port reputation="+Simulation._portsReputation[portId]);	
		// deduct total of my bid amount from my money
		Simulation.Functions_inst.StartCoroutine( Simulation.Functions_inst.setMoney(int.Parse(Simulation._player_money)-bestBid) ); 
		
		// update # of owned properties at top of screen
		int o =  int.Parse(Simulation._ownedProperties);
		Simulation._ownedProperties = o.ToString();
		
		// The result window shows this localized skipper name, replacing the player name set
		// earlier in this method.
		if(StartGame._player_hero==1)
			winnerBidder=StartGame.str_Skipper9; 
		else
			winnerBidder=StartGame.str_Skipper10;
		resultStr = StartGame.str_propSuccess; 
		m_bidResultWindowRect = new Rect(477, 300, 647,  610 );  
		
		currentTab = Tab2.PropertyResult;
	}
	
	
	/// <summary>
	/// Drawn inside the window started in OnGUI, so its Rects are relative to
	/// m_bidResultWindowRect.
	/// </summary>
	public void Tab_Selection()
	{ 
		GUI.Label(new Rect(166, 176, 300, 20), resultStr, "fntWhite"); 
		
		GUI.DrawTexture(new Rect(414, 148, 90, 90), winnerBidderImg ); // winner's image
		
		GUI.Label(new Rect(163, 242, 150, 20), StartGame.str_BidderName, "fntLightBlue");
		GUI.Label(new Rect(163, 285, 150, 20), StartGame.str_buyingPrice, "fntLightBlue");
		GUI.Label(new Rect(163, 330, 150, 20), StartGame.str_ActualPrice, "fntLightBlue");
		GUI.Label(new Rect(163, 377, 150, 20), str_rep, "fntLightBlue");
		GUI.Label(new Rect(277, 255, 200, 20), winnerBidder, "fntValuesWhite");  // name of skipper who won
		GUI.Label(new Rect(277, 300, 200, 20), bestBidStr, "fntValuesWhite"); // this skipper's offer vs my gift
		GUI.Label(new Rect(277, 343, 200, 20), actualBidStr, "fntValuesWhite");
		GUI.Label(new Rect(277, 390, 200, 20), deviationStr, "fntValuesWhite"); // skipper's offer vs my gift percent of difference
		
		// If OK is not pressed, GUI.FocusWindow(0) keeps the window in front on every frame.
		if(GUI.Button(new Rect(270, 452, 103, 103), string.Empty, "bidOK") )	
		{
			AudioSource.PlayClipAtPoint(click, Vector3.zero);
			closeHUD();
		}
		else
			GUI.FocusWindow(0);	
	}
	
	/// <summary>
	/// Also reached straight from Tab_Buying when the bid is unaffordable; in that case Simulation
	/// is left untouched.
	/// </summary>
	public void closeHUD()
	{ 
		currentTab = Tab2.None;
		// An inactive GameObject gets no further OnGUI calls, so the screen disappears until
		// something activates it again.
		gameObject.active = false; // deactivate since this item is a new "scene" within the same scene
	}
}
