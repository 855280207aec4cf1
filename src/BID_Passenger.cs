/*
 * Runs the docked passenger-bidding screen with Unity's immediate-mode GUI. showInfo fills this
 * component's fields from a list of ints: the trip, up to three rival bids, the player's matching
 * bid and a hint text. It then sets currentTab so OnGUI draws the booking panel each frame.
 * Accepting calls bid_WIN, which prepares the result window; its OK button spawns the tourist and
 * starts the trip through backToBoat. Skip, undock and camera buttons clear the selection instead.
 * State is shared with other scripts through Simulation's static fields, chiefly
 * _selectedPassenger, _destination_port and _bid_earnings.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]

public class BID_Passenger : MonoBehaviour
{
	/// <summary>
	/// Chooses what OnGUI draws after the dock buttons: None draws nothing more, Booking the bid
	/// panel, BookingSelect the result window.
	/// </summary>
	public Tab1 currentTab;
	string port_name;
	string destination_name;
	int destination_distance;
	/// <summary>
	/// Trip time in seconds, built in getPassengerInfo and copied into Simulation by backToBoat.
	/// </summary>
	int player_time_remaining;
	float average_speed;
	string dayNum;
	string suggestion;
	string formattedTime;
	GameObject touristCamera;
	int totalBidders;
	int bidder_id1;
	int bidder_id2;
	int bidder_id3;
	string bidder_name1;
	string bidder_name2;
	string bidder_name3;
	int bidder_rep1;
	int bidder_rep2;
	int bidder_rep3;
	/// <summary>
	/// Bar widths are reputation times 0.554, so a reputation of 547 gives about 303, the width of
	/// the bar background drawn in Tab_Booking.
	/// </summary>
	float my_bidder_repBar;
	float bidder_repBar1;
	float bidder_repBar2;
	float bidder_repBar3;
	string bidder_bid1;
	string bidder_bid2;
	string bidder_bid3;
	/// <summary>
	/// Starts empty so the label has a string to draw before calculateMyBid has run.
	/// </summary>
	string myBidstr = string.Empty;
	int luxuryFee;
	string luxuryStr;
	string distanceFeeStr;
	float myBid;
	int actualBid;
	string winnerBidder;
	string bestBidStr;
	string actualBidStr;
	/// <summary>
	/// Holds the best rival score in calculateMyBid, then is overwritten with a percentage in
	/// bid_WIN.
	/// </summary>
	int bestBidPercent;
	string bestBidPercentStr;
	string deviationStr;
	public AudioClip click;
	private Rect m_bidResultWindowRect;
	public Texture2D bgTexture;
	public Texture2D bidder_ribbon;
	public Texture2D portButtonsTexture;
	Texture2D winnerBidderImg;
	Texture2D bidder1;
	Texture2D bidder2;
	Texture2D bidder3;
	public Texture2D bidder_bar;
	public Texture2D my_bidder_bar;
	public GUISkin hudSkin;
	public float ratio_x;
	public float ratio_y;
	/// <summary>
	/// Every Rect in this class is laid out in this 1600x1200 space and scaled to the screen by
	/// GUI.matrix in OnGUI.
	/// </summary>
	float nativeHorizontalResolution = 1600;  
	float nativeVerticalResolution = 1200;  

	
	/// <summary>
	/// The ratios are computed once at start, so a later change of screen size is not picked up.
	/// </summary>
	public IEnumerator Start() 
	{
		ratio_x = Screen.width / nativeHorizontalResolution;
		ratio_y = Screen.height / nativeVerticalResolution;
		yield break;
	}
	
	public void OnGUI()
	{
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (ratio_x, ratio_y, 1));
		GUI.skin = hudSkin;
		
		// While paused, nothing is drawn and no button can be pressed.
		if (Pause._IsGamePaused) return;	

		GUI.DrawTexture(new Rect(0,927,242,128),portButtonsTexture);
		if (GUI.Button(new Rect(135,948,82,82),new GUIContent(string.Empty, StartGame._tooltip15_text),"b_Undock"))
		{
			AudioSource.PlayClipAtPoint(click,Vector3.zero);	
			Simulation.Functions_inst.StartCoroutine( Simulation.Functions_inst.Message_Tutorial(StartGame.str_tutorial_tut13 , 2.0f));
			if (Simulation._tutorial_mode) Simulation._tutorial_mode = false;			
			abortBackToBoat();
		}	
		
		if (GUI.Button(new Rect(40,948,82,82),new GUIContent(string.Empty, StartGame._tooltip14_text),"b_Cam"))
		{
			AudioSource.PlayClipAtPoint(click,Vector3.zero);
			goCameraDock();
		}	
		
		// Drawn after both dock buttons so GUI.tooltip holds the tooltip of whichever one is
		// hovered.
		GUI.Label(new Rect(20,1050,350,35),GUI.tooltip,"fntWhiteLeft");
				
		// Tab_Booking reads _selectedPassenger.name, so nothing past the dock buttons is drawn
		// without a selected passenger.
		if (Simulation._selectedPassenger == null) return;		
		switch(currentTab)
		{
			case Tab1.None:
			return;
			
			case Tab1.Booking:
			{
				Tab_Booking();
				break;
			}
						
			case Tab1.BookingSelect:
			{
				// Window id 0 is the one Tab_Selection keeps focused; the lambda ignores the id it
				// receives.
				GUI.Window(0, m_bidResultWindowRect, id => Tab_Selection(), string.Empty,"bgBookResult");
				break;
			}
		}
	}
	
	/// <summary>
	/// Items are laid out as [0] bidder count, [1] destination port id, [2] overhead seconds and
	/// [3..5] bid offsets. The call order matters: getBidderInfo adds the offsets to actualBid,
	/// calculateMyBid parses the bid strings getBidderInfo writes, and getSuggestions reads
	/// destination_distance.
	/// </summary>
	public void showInfo(List<int> items)
	{
		totalBidders = Mathf.Min(items[0], Simulation._bidders.Count);		
		getPassengerInfo(items[1],items[2]);
		getBidderInfo(items[3],items[4],items[5]);
		calculateMyBid();
		suggestion = getSuggestions(items[2]);
		currentTab = Tab1.Booking;
	}
	
	/// <summary>
	/// Besides filling display fields, this sets Simulation._destination_port. It also fixes
	/// actualBid, the base price every rival bid is built on.
	/// </summary>
	public void getPassengerInfo(int portId, int overheadArrivalTime)
	{
		dayNum = StartGame.str_Day + Simulation._dayNum;				
		port_name = Simulation._ports[Simulation._current_port];			
		Simulation._destination_port = portId;
		destination_name = Simulation._ports[Simulation._destination_port];
		Vector2 targetPos = Simulation._portsPosition[Simulation._destination_port];
		Transform tmpTr = Simulation._boat.transform;
		// Distance is measured in the x/z plane from the boat to the port's 2D position, rounded
		// up.
		destination_distance = Mathf.CeilToInt(Vector2.Distance(targetPos, new Vector2(tmpTr.position.x,tmpTr.position.z)));
		BoatValues bv = Simulation._boat.GetComponent<BoatValues>();
		float boat_velocity = average_speed = bv.boat_velocity;
		// Example: distance 600 at velocity 10 gives 100 s; with an overhead of 200 that is 300 s,
		// shown as "05:00".
		float timeInSeconds = (400 + destination_distance) / boat_velocity;
		player_time_remaining = (int)(timeInSeconds + overheadArrivalTime);
		int tmpSec = Mathf.CeilToInt(player_time_remaining);
		int ss = tmpSec % 60;
		int mm =tmpSec / 60;		
		formattedTime=string.Format("{0:00}:{1:00}", mm,ss);				
		my_bidder_repBar = (Simulation._player_reputation * 0.554f);
		luxuryFee = 0;
		luxuryStr = "0";
		// The luxury fee applies only when boatValues[2] exceeds 1; Random.Range with ints
		// excludes the upper bound, so a value of 3 gives 240 to 447.
		if (bv.boatValues[2] > 1)
		{
			luxuryFee = bv.boatValues[2] * Random.Range(80,150);
			luxuryStr = luxuryFee.ToString() + StartGame.moneySymbol;
		}		
		distanceFeeStr = "0";
		int distanceFee = 0;
		// Trips over 500 pay 5% of the distance, rounded up: 800 gives 40.
		if (destination_distance > 500)
		{
		     distanceFee = Mathf.CeilToInt(destination_distance *0.05f); 
			 distanceFeeStr = distanceFee.ToString() + StartGame.moneySymbol;
		}
		// The base price is set by speed bracket and the fees are added on top: speed 10, luxury
		// 300 and distance 800 give 2200 + 300 + 40 = 2540.
		if (average_speed <= 5)
		{
			actualBid = 1200;
		}
		else if (average_speed <= 9)
		{
			actualBid = 1750;
		}	
		else if (average_speed <= 13)
		{
			actualBid = 2200;
		}	
		else
		{
			actualBid = 3300;
		}
		actualBid += luxuryFee;
		actualBid += distanceFee;
	}
	
	public void getBidderInfo(int bidValue1,int bidValue2,int bidValue3)
	{
		// Only the ids of the bidders counted are read (showInfo caps the count at the list's
		// length). Names, reputations and images are loaded only for the bidders counted.
		bidder_id1 = Simulation._bidders[0];
		bidder_name1 = Simulation._captains[bidder_id1] as string;
		bidder_rep1 = Simulation._captainsRep[bidder_id1];
		bidder_repBar1 = Simulation._captainsRep[bidder_id1] * 0.554f ;
		// Each rival bid is the base price plus its offset, stored as text and parsed back in
		// calculateMyBid.
		int tmpInt = actualBid + bidValue1;
		bidder_bid1 = tmpInt.ToString();
		// Portraits load from Resources by captain id, for example "skippers/4".
		bidder1 = Resources.Load("skippers/" + bidder_id1) as Texture2D;
		if (totalBidders > 1)
		{
			bidder_id2 = Simulation._bidders[1];
			bidder_name2 = Simulation._captains[bidder_id2] as string;
			bidder_rep2 = Simulation._captainsRep[bidder_id2];
			bidder_repBar2 = Simulation._captainsRep[bidder_id2] * 0.554f ;
			tmpInt = actualBid + bidValue2;
			bidder_bid2 = tmpInt.ToString();
			bidder2 = Resources.Load("skippers/" + bidder_id2) as Texture2D;
		}		
		if (totalBidders > 2)
		{
			bidder_id3 = Simulation._bidders[2];
			bidder_name3 = Simulation._captains[bidder_id3] as string;
			bidder_rep3 = Simulation._captainsRep[bidder_id3];
			bidder_repBar3 = Simulation._captainsRep[bidder_id3] * 0.554f;
			tmpInt = actualBid + bidValue3;
			bidder_bid3 = tmpInt.ToString();
			bidder3 = Resources.Load("skippers/" + bidder_id3) as Texture2D;
		}		
	}
	
	/// <summary>
	/// Scores each rival as bid*0.6 + (547 - reputation)*0.4, keeps the lowest, and solves for the
	/// bid that gives the player that same score. Example: a rival bid of 2500 with reputation 300
	/// scores 1500 + 98.8, truncated to 1598. A player reputation of 400 gives (1598 - 58.8)/0.6 =
	/// 2565.33, shown as "2566".
	/// </summary>
	public void calculateMyBid()
	{
		const float percentReuptation = 0.4f;
		const float percentBid = 0.6f;
		float myReputation = Simulation._player_reputation;		
		float bestBidPercent1 = int.Parse(bidder_bid1) * percentBid + (547 - bidder_rep1) * percentReuptation;
		float bestBidPercent2 = 0;				
		float bestBidPercent3 = 0;			
		if (totalBidders > 1) bestBidPercent2 = int.Parse(bidder_bid2) * percentBid + (547 - bidder_rep2) * percentReuptation;			  
		if (totalBidders > 2) bestBidPercent3 = int.Parse(bidder_bid3) * percentBid + (547 - bidder_rep3) * percentReuptation;			
		bestBidPercent = (int)bestBidPercent1;
		// A score of zero stands for an absent second or third bidder, so only positive scores can
		// replace the first.
		if (bestBidPercent > bestBidPercent2 && bestBidPercent2 > 0)bestBidPercent = (int)bestBidPercent2;
		if (bestBidPercent > bestBidPercent3 && bestBidPercent3 > 0)bestBidPercent = (int)bestBidPercent3;
		// A higher player reputation shrinks the subtracted term, so the matching bid grows.
		myBid =  (bestBidPercent - ((547 - myReputation) * percentReuptation))/percentBid;
		
		myBidstr = Mathf.CeilToInt(myBid).ToString() + StartGame.moneySymbol;		
	}
	
	// Bidding for one passenger
	public void Tab_Booking()
	{				
		GUI.DrawTexture(new Rect(0,0,1600,1200),bgTexture);
		GUI.Label(new Rect(73,155,250,25),dayNum,"fntYellowCenter");
		GUI.Label(new Rect(73,207,250,30),Simulation._selectedPassenger.name,"fntWhiteBoldCenter");
		GUI.Label(new Rect(73,255,250,25),port_name,"fntYellowCenter");						
		GUI.Label(new Rect(60,287,200,20),StartGame.str_Destination_port,"fntLightBlue");		
		GUI.Label(new Rect(60,325,200,20),StartGame.str_TimeToDestination,"fntLightBlue");		
		GUI.Label(new Rect(60,363,200,20),StartGame.str_DistanceFee,"fntLightBlue");		
		GUI.Label(new Rect(60,400,200,20),StartGame.str_LuxuryFee,"fntLightBlue");
		GUI.Label(new Rect(100,295,240,25),destination_name ,"fntValuesWhite");		
		GUI.Label(new Rect(100,333,240,25),formattedTime + StartGame.str_fromNow,"fntValuesWhite");	
		GUI.Label(new Rect(100,370,240,25),distanceFeeStr,"fntValuesWhite");	
		GUI.Label(new Rect(100,406,240,25),luxuryStr,"fntValuesWhite");
		GUI.Label(new Rect(62,460,200,25),StartGame.str_Bids,"fntWhite");
		
		GUI.Label(new Rect(60,820,200,25),StartGame.str_MyReputation,"fntWhite");
		GUI.DrawTexture(new Rect(48,850,303,7),my_bidder_bar,ScaleMode.StretchToFill);
		GUI.DrawTexture(new Rect(48,850,my_bidder_repBar,7),bidder_bar,ScaleMode.StretchToFill);
			
		
		GUI.DrawTexture(new Rect(48,500,303,88),bidder_ribbon);
		GUI.DrawTexture(new Rect(52,490,86,86),bidder1);				
		GUI.Label(new Rect(80,525,258,25),bidder_name1,"fntValuesWhite");			
		GUI.DrawTexture(new Rect(48,581,bidder_repBar1,7),bidder_bar,ScaleMode.StretchToFill);		
		GUI.Label(new Rect(198,555,140,25),bidder_bid1 + StartGame.moneySymbol,"fntValuesWhite");		
			
		if (totalBidders > 1)
		{		
			GUI.DrawTexture(new Rect(48,600,303,88),bidder_ribbon);		
			GUI.DrawTexture(new Rect(52,590,86,86),bidder2);				
			GUI.Label(new Rect(80,625,258,25),bidder_name2,"fntValuesWhite");
			GUI.DrawTexture(new Rect(48,681,bidder_repBar2,7),bidder_bar,ScaleMode.StretchToFill);		
			GUI.Label(new Rect(198,655,140,25),bidder_bid2 + StartGame.moneySymbol,"fntValuesWhite");		
		}
		
		if (totalBidders > 2)
		{		
			GUI.DrawTexture(new Rect(48,700,303,88),bidder_ribbon);
			GUI.DrawTexture(new Rect(52,690,86,86),bidder3);					
			GUI.Label(new Rect(80,725,258,25),bidder_name3,"fntValuesWhite");	
			GUI.DrawTexture(new Rect(48,781,bidder_repBar3,7),bidder_bar,ScaleMode.StretchToFill);				
			GUI.Label(new Rect(198,755,140,25),bidder_bid3 + StartGame.moneySymbol,"fntValuesWhite");		
		}
		
		GUI.Label(new Rect(435,970,840,120),suggestion,"fntSuggestWhite");		
		
		GUI.Label(new Rect(766,1085,200,25),StartGame.str_MyBid,"fntWhiteBoldCenter");
		GUI.Label(new Rect(766,1125,200,25),myBidstr,"fntWhiteBoldCenter");		
		// Skip is tested first, so a frame handles at most one of the two buttons.
		if (GUI.Button(new Rect(958,1080,82,82),string.Empty , "bidSkipButton")) 
		{
			AudioSource.PlayClipAtPoint(click,Vector3.zero);	
			closeHUD();
		}
		
		else if (GUI.Button(new Rect(676,1080,82,82),string.Empty , "bidAcceptButton")) 
		{
			
			AudioSource.PlayClipAtPoint(click,Vector3.zero);	
			bid_WIN();
			
		} 
		else GUI.FocusWindow(1);
	}	
		
	/// <summary>
	/// Builds the multi-line hint text. Distance is shown divided by 100 to one decimal (850 gives
	/// "8.5"), and the overhead picks one of three lines at the 200 and 300 thresholds.
	/// </summary>
	public string getSuggestions(int overhead)
	{
		string msg = string.Empty;
		
		float tmpVal = destination_distance * 0.01f;
		string tmpStr = tmpVal.ToString("f1");
		msg += string.Format(StartGame.str_suggest1, tmpStr);
		msg += "\n";
		msg += StartGame.str_suggest15;
		if (overhead < 200) 		{msg += StartGame.str_suggest9;}
		else if (overhead < 300) 	{msg += StartGame.str_suggest4;}
		else {msg += StartGame.str_suggest3;}
		msg += "\n";
		float boat_maxspeed = Simulation._boat.GetComponent<MoveBoat>().b_MaxSpeed;
		if (Simulation._boat_type == Simulation.BoatType.SAILBOAT)
		{
			if (Weather._weather_boost > 0)
			{
				// Shows the weather boost as a share of boosted top speed: boost 2 with max speed
				// 8 gives "20.00%".
				float tmpFl = Weather._weather_boost * 100 / (boat_maxspeed + Weather._weather_boost);
				string tmpStr2 = tmpFl.ToString("f2") + "%";  
				msg += StartGame.str_suggest5 + tmpStr2;
				msg += "\n";
			}
		}
		// Example: damage 0 and max speed 10 give acceleration 3.829 and "38.3%"; above 49 an
		// extra line is added.
		if (Simulation._player_damage > -547)
		{
			float acceleration = (547+Simulation._player_damage)*0.007f;
			float percentage = (acceleration * 100)/boat_maxspeed;
			msg += StartGame.str_suggest6 + string.Format("{0:#,0.0}",percentage) + "%. "; 
			if(percentage > 49)msg += StartGame.str_suggest7;
		}	
		return msg;
	}
	
	/// <summary>
	/// Earnings are myBid + 1 truncated, so 2565.33 becomes 2566.
	/// </summary>
	public void bid_WIN()
	{
		Simulation._bid_earnings = (int)(myBid + 1);
		if (myBid > actualBid) 
		{
			const int maxPercent = 0;
			// Example: myBid 2566 against actualBid 2540 gives ceil(0 - 2600/2566) = -1.
			bestBidPercent = Mathf.CeilToInt(maxPercent - (((myBid - actualBid) * 100)/myBid));
		}	
		else bestBidPercent = Mathf.CeilToInt(((myBid - actualBid) * 100)/myBid) ;			
		// Passes 3 per counted bidder to the reputation coroutine and shows it as a percentage of
		// current reputation.
		int repDrop = totalBidders * 3;
	    Simulation.Functions_inst.StartCoroutine_Auto( Simulation.Functions_inst.playerReputation(repDrop));
		int repDeviation =  Mathf.CeilToInt(repDrop *100 / Simulation._player_reputation);
		deviationStr = repDeviation + "%";
		// The winner portrait depends only on which hero the player chose.
		if (StartGame._player_hero == 1) winnerBidderImg = Resources.Load("skippers/9") as Texture2D;
		else winnerBidderImg = Resources.Load("skippers/10") as Texture2D;
		bestBidStr = Simulation._bid_earnings + StartGame.moneySymbol;
		actualBidStr = actualBid + StartGame.moneySymbol;
		bestBidPercentStr = bestBidPercent + "%";
		string tmp_msg = string.Format(StartGame.str_tutorial_tut11 , bestBidStr);		
    	Simulation.Functions_inst.StartCoroutine_Auto( Simulation.Functions_inst.Message_Tutorial(tmp_msg , 0.5f));
		m_bidResultWindowRect = new Rect(477, 300, 647, 610);
		currentTab = Tab1.BookingSelect;
	}
	
	// Bid Select
	public void Tab_Selection()	
	{
		GUI.Label(new Rect(166,176,300,20),StartGame.str_BidSuccess,"fntWhite");
		GUI.DrawTexture(new Rect(414,148,90,90),winnerBidderImg);
		GUI.Label(new Rect(163,242,150,20),StartGame.str_bookingPrice,"fntLightBlue");
		GUI.Label(new Rect(163,285,150,20),StartGame.str_ActualPrice,"fntLightBlue");
		GUI.Label(new Rect(163,330,150,20),StartGame.str_BidSuccessRatio,"fntLightBlue");
		GUI.Label(new Rect(163,377,150,20),StartGame.str_rep_increase,"fntLightBlue");
	
		GUI.Label(new Rect(277,255,200,20),bestBidStr,"fntValuesWhite");
		GUI.Label(new Rect(277,300,200,20),actualBidStr,"fntValuesWhite");
		GUI.Label(new Rect(277,343,200,20),bestBidPercentStr,"fntValuesWhite");
		GUI.Label(new Rect(277,390,200,20),deviationStr,"fntValuesWhite");
				
		if (GUI.Button(new Rect(270,452,103,103), string.Empty,"bidOK")) 
		{
			AudioSource.PlayClipAtPoint(click,Vector3.zero);				
			// Must run before backToBoat, which destroys the passenger's parent and nulls
			// _selectedPassenger, both read here.
			getTouristOnBoard();
			backToBoat();
		}	
		
		// Keeps the result window in front while it is shown.
		GUI.FocusWindow(0);		
	}
	
	/// <summary>
	/// Clones the "Tourist" child of the passenger's parent at a random boat spawn point and
	/// parents it to the boat. It moves the clone to the "MyBoat" layer and plays the animation
	/// named on that spawn. The prefab name is stored without "(Clone)".
	/// </summary>
	public void getTouristOnBoard()
	{		
		Transform targetTour = Simulation._selectedPassenger.transform.parent.Find("Tourist");		
		Simulation._touristPrefab = Simulation._selectedPassenger.transform.parent.gameObject.name;
		Simulation._touristPrefab = Simulation._touristPrefab.Replace("(Clone)",string.Empty);
		Simulation._touristPrefab.TrimEnd(new char[0]);				
		Simulation._touristSpawnId = Random.Range(0,Simulation._touristSpawns.Count); 
		string tmpAnimId =  Simulation._touristSpawns[Simulation._touristSpawnId].GetComponent<TouristAnimation>().animId ;
		Simulation._tourist = Instantiate(targetTour.gameObject,Simulation._touristSpawns[Simulation._touristSpawnId].position,Simulation._touristSpawns[Simulation._touristSpawnId].rotation) as GameObject;
		Simulation._tourist.transform.parent = Simulation._boat.transform;
		Simulation.Functions_inst.SetLayerRecursively(Simulation._tourist,LayerMask.NameToLayer("MyBoat"));
		Simulation._tourist.active = false;
		Simulation._tourist.active = true;
		Simulation._tourist.GetComponentInChildren<Animation>().Play(tmpAnimId,PlayMode.StopAll);	
	}
	
	/// <summary>
	/// Leaves the dock without a passenger. Anchor, dock layer and dock children are reset as in
	/// backToBoat, and the selection and destination are cleared.
	/// </summary>
	public void abortBackToBoat()
	{
		Simulation.DockingMode_inst.buttonAnchorOff();
		Simulation._selectedDock.layer = LayerMask.NameToLayer("Kavos");
		// GetComponentsInChildren also returns the dock's own transform, so the dock itself gets
		// the same messages and has its LineRenderer destroyed.
		foreach (Transform tube in Simulation._selectedDock.transform.GetComponentsInChildren<Transform>() )
		{
			tube.gameObject.BroadcastMessage("resetLabel",1.0f,SendMessageOptions.DontRequireReceiver);
			tube.gameObject.BroadcastMessage("removeAnchor",1.0f,SendMessageOptions.DontRequireReceiver);		
			tube.gameObject.layer = LayerMask.NameToLayer("Kavos");
			Destroy(tube.gameObject.GetComponent<LineRenderer>()); 
			tube.gameObject.BroadcastMessage("removeKavos",1.0f,SendMessageOptions.DontRequireReceiver);
		}
		
		Simulation._selectedPassenger = null;
		Simulation._destination_port = -1;
		currentTab = Tab1.None;
	}
	
	/// <summary>
	/// Starts the accepted trip. The passenger object is removed and any treasure spot is
	/// cancelled. The heading popup is shown, port music stops and the dock is reset. The countdown
	/// restarts with this trip's time, and the parking zone is shown in grey.
	/// </summary>
	public void backToBoat()
	{		
		Destroy(Simulation._selectedPassenger.transform.parent.gameObject);
		Simulation._selectedPassenger = null;		
		GameObject tmpTreasure = GameObject.FindWithTag("TreasureSpot"); if (tmpTreasure != null) tmpTreasure.GetComponent<TreasureZone>().cancelTreasure();		
		string trueMessage = StartGame.str_headingTo + destination_name + ".\n";
		trueMessage += StartGame.str_timeTo + formattedTime + StartGame.str_fromNow;	
		Simulation.PopUp_inst.StartCoroutine_Auto(Simulation.PopUp_inst.Show_Immediate(trueMessage));		
		Simulation._port_music.GetComponent<AudioSource>().Stop();
		#region Decommission Ports
	    Simulation._selectedDock.layer = LayerMask.NameToLayer("Kavos");
		foreach (Transform tube in Simulation._selectedDock.transform.GetComponentsInChildren<Transform>() )
		{
			tube.gameObject.BroadcastMessage("resetLabel",1.0f,SendMessageOptions.DontRequireReceiver);
			tube.gameObject.BroadcastMessage("removeAnchor",1.0f,SendMessageOptions.DontRequireReceiver);		
			tube.gameObject.layer = LayerMask.NameToLayer("Kavos");
			Destroy(tube.gameObject.GetComponent<LineRenderer>()); 
			tube.gameObject.BroadcastMessage("removeKavos",1.0f,SendMessageOptions.DontRequireReceiver);
		}		
		#endregion
		Simulation.Countdown_inst.stopTimer();
		// The countdown is stopped before the new time is stored and restarted after, so it runs
		// on this trip's time.
		Simulation._player_time_remaining = player_time_remaining;
		Simulation.Countdown_inst.startTimer();
		Simulation.DockingMode_inst.buttonAnchorOff();		
		Simulation._parkingZone.active = true;
		Simulation._parkingZone.renderer.enabled = true;
		Simulation._parkingZone.renderer.material.color = new Color(0.5f,0.5f,0.5f,1);
		Simulation.Functions_inst.Message_Help("D", StartGame.str_tutorial_D );
		string tmp_description = string.Format(StartGame.str_tutorial_tut12 , destination_name , formattedTime);							
		Simulation.Functions_inst.StartCoroutine_Auto( Simulation.Functions_inst.Message_Tutorial(tmp_description , 1.0f));				
		if (Simulation._tutorial_mode) Simulation._tutorial_mode = false;
	}
	
	/// <summary>
	/// Clears the selection and re-shows the renderers of every object tagged "character".
	/// </summary>
	public void closeHUD()
	{
		Simulation._selectedPassenger = null;
		Simulation._destination_port = -1;
		GameObject[] allChars = GameObject.FindGameObjectsWithTag("character");
		foreach (GameObject anyChar in allChars) anyChar.renderer.enabled = true;		
		currentTab = Tab1.None;
	}
	
	/// <summary>
	/// closeHUD runs first, so the bid panel is gone before the camera moves. The camera is made
	/// kinematic and placed at the dock camera position facing the boat, with a 90-degree field of
	/// view.
	/// </summary>
	public void goCameraDock()
	{
		closeHUD();
		Simulation._camera.rigidbody.isKinematic = true;
		Simulation._camera.transform.position = Simulation._selectedCameraPos.transform.position;
		Simulation._camera.transform.LookAt(Simulation._boat.transform.position);
		Simulation._camera_inner.fieldOfView = 90;
		Cameras.SelectCamera(4);	
	}
	
}
