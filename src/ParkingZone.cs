/*
 * Runs the docking sequence when the boat settles inside a harbour trigger zone. While both tagged
 * parts of the boat stay inside, the zone's material fades out. If the boat is still inside,
 * anchored and in docking mode when the fade ends, docking() freezes the boat, scores the approach
 * and settles money. Arrival at the mission's destination shows an earnings window, and its OK
 * button starts portMode(). Any other arrival shows a pop-up and enters port mode at once. The
 * state is shared with the rest of the game through static Simulation fields and this class's own
 * statics.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ParkingZone : MonoBehaviour
{
	/// <summary>
	/// Holds a start time in seconds until getDockingStatistics turns it into elapsed whole
	/// seconds; it is static, so every zone shares one value.
	/// </summary>
	[System.NonSerialized]
	public static int _secondsElapsed;
	/// <summary>
	/// Static, so setting it in one zone shows the window from whichever instance draws it.
	/// </summary>
	[System.NonSerialized]
	public static bool showGUI; //for win stats pop up
	 
	private Color colorStart = new Color(1f, 1f, 1f, 1f);
	private Color colorEnd = new Color(1f, 1f, 1f, 0f);

	/// <summary>
	/// Each flag is set by a different tagged collider, and docking needs both at once, so one end
	/// of the boat alone is not enough.
	/// </summary>
	private bool inside1 = false;
	private bool inside2 = false;
	/// <summary>
	/// Set by docking() so a later fade cannot run the sequence twice while the zone stays enabled;
	/// OnEnable clears it.
	/// </summary>
	private bool parked = false;

	/// <summary>
	/// The boat's drag value; while Simulation._drag_force equals it, the fade stops and docking is
	/// refused.
	/// </summary>
	private float dragForce;
	public string samePort = string.Empty; //store name of port that was last visited

	/// <summary>
	/// Score from 0 to 100 for the last approach, set by getDockingStatistics.
	/// </summary>
	public int _dockingRatio;
	/// <summary>
	/// Seconds a full fade takes; LerpLightColor advances by deltaTime / lerpDuration, so a value
	/// of 0 would divide by zero.
	/// </summary>
	public float lerpDuration = 7.0f;

	/// <summary>
	/// Row captions and their amounts are built as two parallel newline-separated strings, drawn
	/// side by side so each caption lines up with its value.
	/// </summary>
	private string earningsMsg;
	private string earningsMsgValues;

	private string statisticsMsg;

	private string totalMsg;
	private string totalMsgValues;

	/// <summary>
	/// Reputation change as a percentage, shown after the win or loss text in deviation_str.
	/// </summary>
	private float deviation;
	private string deviation_str;

	public AudioClip click;
	public GUISkin hudSkin;
	
	/// <summary>
	/// Kept between frames because GUI.Window returns the dragged position.
	/// </summary>
	private Rect m_DockingWindowRect;

	/// <summary>
	/// Resets the flags each time the zone is re-enabled, since portMode() deactivates it after
	/// docking.
	/// </summary>
	public void OnEnable ()
	{
		showGUI = false; //for win stats pop up
		
		inside1 = false;
		inside2 = false;
		parked = false;
				
		if(Simulation._boat != null)
			dragForce = Simulation._boat.GetComponent<MoveBoat>().b_DragForce;

		// Places the window's corner 200 px left of and 260 px above the screen centre.
		float x = Screen.width * 0.5f - 200;
		float y = Screen.height * 0.5f - 260;
		
		m_DockingWindowRect = new Rect(x, y, 498, 530);
	}
	 
	public void OnGUI ()
	{
		if (showGUI){
			GUI.skin = hudSkin;
			// The lambda ignores the window id and always draws Tab_GUI.
			m_DockingWindowRect = GUI.Window (0, m_DockingWindowRect, windowID => Tab_GUI(), string.Empty, "bgEarnings");
		}		
	}
	 
	/// <summary>
	/// Draws the statistics and earnings text prepared earlier by successfullDocking and
	/// earningsBreakdown.
	/// </summary>
	public void Tab_GUI () 
	{				
		GUI.Label (new Rect(42, 28, 100, 25), StartGame.str_statistics, "fntWhite");
		GUI.Label (new Rect(70, 90, 300, 300), statisticsMsg, "fntWhiteCenter");
		
		GUI.Label (new Rect(42, 200, 100, 25), StartGame.str_earningsBreakdown, "fntWhite");
		GUI.Label (new Rect(65, 250, 230, 150), earningsMsg, "fntWhiteRight");
		GUI.Label (new Rect(305, 250, 170, 150), earningsMsgValues, "fntWhiteLeft");
		
		GUI.Label (new Rect(65, 390, 230, 30), totalMsg, "fntWhiteRight");
		GUI.Label (new Rect(305, 390, 100, 30), totalMsgValues, "fntWhiteLeft");
		
		// Hiding the window before starting portMode() keeps a second click from starting port
		// mode again.
		if (GUI.Button (new Rect (190, 426, 103, 103), string.Empty, "bidOK")){ 			
			AudioSource.PlayClipAtPoint(click, Vector3.zero);
			
			showGUI = false;
			
			StartCoroutine(portMode());
		}
	}

	/// <summary>
	/// Fades the zone's colour from col1 to col2 and docks only if the fade ends with every
	/// condition still met. With the default 7 s, t grows by deltaTime/7 each frame. Leaving the
	/// zone or a matching drag force stops the loop and leaves the colour where it stopped.
	/// </summary>
	public IEnumerator LerpLightColor (Color col1, Color col2)
	{ 
		float t = 0.0f; 
		float rate = 1.0f/lerpDuration; 

		while (t < 1.0f) 
		{	
			if(!inside1)
				break;
			if(!inside2)
				break;
			if(Simulation._drag_force == dragForce)
				break;
									
			t += Time.deltaTime * rate; 
			renderer.material.color = Color.Lerp(col1, col2, t); 
			
			yield return null; 
		}
		
		// The loop also ends when a flag drops, so the flags are checked again before the other
		// docking conditions.
		if(inside1 && inside2){
			if(Simulation._b_anchor != 2)
				yield break;
			if(Simulation._drag_force == dragForce)
				yield break;
			if(!Simulation._mode_docking)
				yield break;
			if(parked)		
				yield break;				

			docking();
		}
	}
	
	/// <summary>
	/// Runs each physics step while a collider is inside, marking which part of the boat is present
	/// and starting a fade.
	/// </summary>
	public IEnumerator OnTriggerStay (Collider hit)
	{ 		
		if(hit.gameObject.tag == "parking1")
			inside1 = true; 
		if(hit.gameObject.tag == "parking2")
			inside2 = true;
		
		// Refreshed on each stay so the fade compares against the boat's current drag value; while the
		// shop swaps the boat there is none.
		if (Simulation._boat != null) dragForce = Simulation._boat.GetComponent<MoveBoat>().b_DragForce;			
		yield return StartCoroutine(LerpLightColor(colorStart, colorEnd));
	}
	
	/// <summary>
	/// The tutorial message is shown only on the first entry in tutorial phase 3; later entries
	/// show the help message.
	/// </summary>
	public void OnTriggerEnter (Collider hit)
	{				
		if(Simulation.Messages_inst._tut_phase_3){
			Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.Message_Tutorial(StartGame.str_tutorial_0, 0.1f));
			Simulation.Messages_inst._tut_phase_3 = false;
		}else{
			Simulation.Functions_inst.Message_Help("0", StartGame.str_tutorial_0);
		}
	}	
	
	/// <summary>
	/// Any collider leaving clears both flags, which ends a running fade on its next frame.
	/// </summary>
	public void OnTriggerExit (Collider hit)
	{ 
		inside1 = false;
		inside2 = false;
	}
	
	/// <summary>
	/// Stops the boat, hides the dock from raycasts and settles the arrival. Only a port other than
	/// the last one visited is scored and stops the countdown. The destination check then decides
	/// whether the earnings window or the pop-up path follows.
	/// </summary>
	public void docking()
	{	
		parked = true;
		
		ThrottleHandler.steerIndicator = 0;

		Simulation.Functions_inst.setControlAllOff();

		Simulation._boat.transform.Find("Audio - Motor").audio.volume = 0;
				
		Simulation._target_speed = 0;
		Simulation._current_speed = 0;
		
		Simulation._boat.constantForce.enabled = false;
		Simulation._wakeObject.SetActiveRecursively(false);
		Simulation._boat.collider.isTrigger = true;
		
		// Layer 2 is Unity's Ignore Raycast layer; children named "Anchor-Label" keep their layer
		// and get no messages.
		Simulation._selectedDock.layer = 2;

		Transform[] _subs1 = Simulation._selectedDock.transform.GetComponentsInChildren<Transform>();			
		for(int w1=0; w1<_subs1.Length; w1++){
			if (_subs1[w1].gameObject.name != "Anchor-Label"){
				_subs1[w1].gameObject.layer = 2;
				_subs1[w1].gameObject.SendMessage("resetLabel", 1.0f, SendMessageOptions.DontRequireReceiver); 
				_subs1[w1].gameObject.SendMessage("removeAnchor", 1.0f, SendMessageOptions.DontRequireReceiver); 
			}			
		}
		
		// Skinned meshes and characters go back to the Default layer, so they do not stay hidden
		// from raycasts with the rest of the dock.
		Component[] x1 = Simulation._selectedDock.GetComponentsInChildren(typeof(SkinnedMeshRenderer));
		foreach(SkinnedMeshRenderer _sm1 in x1)
      		_sm1.gameObject.layer = LayerMask.NameToLayer("Default");

      	GameObject[] _characters = GameObject.FindGameObjectsWithTag("character");
      	foreach(GameObject _chara in _characters)
      		_chara.layer = LayerMask.NameToLayer("Default");
      		
		Simulation._b_anchor = 0;
        Simulation._b_info = 0;
        
        renderer.enabled = false;

		if(samePort != Simulation._selectedDock.name){
			Simulation.Functions_inst.allSkippersReputation(-2, 4);
			
			getDockingStatistics();
			Simulation.Countdown_inst.stopTimer();
		}
		
		// A destination of -1 means no destination is set, so it can never count as a match.
		if(Simulation._destination_port != -1 && Simulation._destination_port == Simulation._current_port){ 			
			Simulation._destination_port = -1;	
						
			successfullDocking();
		}else{ 							
			unsuccessfullDocking();
			StartCoroutine(portMode());					
		}
	}
	
	/// <summary>
	/// Builds the statistics text for a successful journey and opens the earnings window. The time
	/// is minutes and seconds: 125 s gives 02:05.
	/// </summary>
	public void successfullDocking()
	{
		Simulation.Functions_inst.updateCompletedJourneys(true); //successfull
		Simulation._inMission = false;
				
		int secondsElapsed = Mathf.CeilToInt(_secondsElapsed);
		int seconds = secondsElapsed % 60;
		int minutes = secondsElapsed / 60;

		string time = string.Format("{0:00}:{1:00}", minutes, seconds);
				
		if(_dockingRatio < 0) _dockingRatio = 0; //negative numbers/losses prevented
		statisticsMsg = StartGame.c_str10a + _dockingRatio + string.Format(StartGame.c_str10b, time);
		
		// The reputation line appears only when getDockingStatistics ran for this arrival.
		if(samePort != Simulation._selectedDock.name) //diff port
			statisticsMsg +=  deviation_str + deviation + "%";
			
		earningsBreakdown();
		showGUI = true;		
	}
	
	/// <summary>
	/// Charges the port fee plus mission item cost and reports it in a pop-up. For example, a fee
	/// of 20 and 3 items at 10 each takes 50 from the money.
	/// </summary>
	public void unsuccessfullDocking()
	{
		Simulation._inMission = false;
		
		int secondsElapsed = Mathf.CeilToInt(_secondsElapsed);
		int seconds = secondsElapsed % 60;
		int minutes = secondsElapsed / 60;

		string time = string.Format("{0:00}:{1:00}", minutes, seconds);
		
		int portFee = Simulation.Functions_inst.calculatePortFee(Simulation._current_port);		
		
		string earn = StartGame.c_str12e + portFee + StartGame.moneySymbol;
		
		// The item counters are zeroed after reading, so the same items are not charged again.
		int item_cost = Simulation._missionItems * Simulation._missionTaskCost;
	    Simulation._missionItems = 0; 
	    Simulation._missionTaskCost = 0;

		earn += StartGame.c_str12b;
		if (item_cost==0)	earn += " 0" + StartGame.moneySymbol + "\n\n";
		else				earn += " " + item_cost + StartGame.moneySymbol + "\n\n"; //add extra \n
		
		portFee += item_cost;
			
		if(samePort != Simulation._selectedDock.name){
			if(_dockingRatio < 0) _dockingRatio = 0; //negative numbers/losses prevented
			earn += StartGame.c_str10a + _dockingRatio + string.Format(StartGame.c_str10b, time) + deviation_str + deviation + "%" + "\n";
		}
		
		if(Simulation._tourist != null){
			Simulation.Functions_inst.updateCompletedJourneys(false); //unsuccessfull
			earn += StartGame.c_str12g;
		}
				
		Simulation.PopUp_inst.StartCoroutine(Simulation.PopUp_inst.Show_ImmediateDock(earn));
		// The player's money is kept as a string and parsed here, so a non-numeric value throws.
		Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.setMoney(int.Parse(Simulation._player_money) - portFee));
	}

	/// <summary>
	/// Switches the game from docking to port view. The boat is frozen and set bobbing, and the
	/// dock's music moves to the camera's music source. A one-second fade covers the camera move,
	/// then tutorial help follows. The zone is deactivated and the dock name stored so the next
	/// docking here counts as the same port.
	/// </summary>
	public IEnumerator portMode()
	{
		Simulation._mode_docking = false;
		Simulation._mode_port = true;
			
		Simulation._boat.GetComponent<MoveBoat>().enabled = false;
		Simulation._boat.rigidbody.isKinematic = true;
		Simulation._boat.GetComponent<BobbingBoat>().enabled = true;
		
		Simulation._target_speed = 0;
		Simulation._current_speed = 0;
		
		AudioSource port_music = Simulation._selectedDock.GetComponent<AudioSource>();
		if(port_music != null)
		{
			port_music.Stop();
			AudioSource cam_audio = Simulation._port_music.GetComponent<AudioSource>();
			cam_audio.clip = port_music.clip;
			Simulation._port_music.GetComponent<AudioSource>().Play();
		}
		
		if(Simulation._tourist != null)
			Simulation.Functions_inst.destroyPassenger();
			
		GameObject[] charLabels = GameObject.FindGameObjectsWithTag("character");
		for (int I = 0; I < charLabels.Length; I++)
			charLabels[I].renderer.enabled = true;		
			
		// Ends the moved-camera block; the steps before the first wait run at once, and the camera
		// is repositioned only after the fade.
		Simulation._camera_inner.camera.depth = -1;
		Simulation.Functions_inst.setControls();
		Simulation.Functions_inst.disableMissionObject();
		
		Simulation.Fader_inst.StartCoroutine(Simulation.Fader_inst.FadeOneSecond());
		
		yield return new WaitForSeconds (1f);
			
		Simulation._selectedCameraPos.active = true;
		
		Simulation._camera.rigidbody.isKinematic = true;
        Simulation._camera.transform.position = Simulation._selectedCameraPos.transform.position;
        Simulation._camera.transform.LookAt(Simulation._boat.transform.position);
        
        Simulation._camera_inner.fieldOfView = 90;
        
        Cameras.SelectCamera(4);
		Simulation.BIDPassenger_inst.gameObject.active = true;
				
		yield return new WaitForSeconds (1f);
		Simulation.Functions_inst.Message_Help_Or_Tutorial("4", StartGame.str_tutorial_4, StartGame.str_tutorial_tut9);
		Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.Message_Tutorial(StartGame.str_tutorial_4, 5.0f));
		
		// samePort is still set after deactivation because the coroutine runs on until its next
		// yield.
		gameObject.active = false;
		samePort = Simulation._selectedDock.name;
	}
	
	/// <summary>
	/// Turns the stored start time into elapsed seconds and scores the approach. Up to 10 s scores
	/// 100; after that one point is lost per 2 s. For example, 30 s gives (30-10)/2 = 10 and a
	/// score of 90, and a collision takes 10 more.
	/// </summary>
	public void getDockingStatistics()
	{
		_secondsElapsed = (int)(Time.time - _secondsElapsed);		
		int _num;
		
		if(_secondsElapsed <= 10){
			_dockingRatio = 100;
		}else{
			// Integer division drops odd seconds: 31 s also gives 10.
			_num = (_secondsElapsed - 10) / 2;
			if(_num > 99)
				_dockingRatio = 0;
			else
				_dockingRatio = 100 - Mathf.RoundToInt(_num);
		}
					
		//collision punishment 	
		if(MoveBoat.collisionCount > 0){
			_dockingRatio = _dockingRatio - (10 * MoveBoat.collisionCount);
			MoveBoat.collisionCount = 0;
		}
		
		//_dockingRatio range check for not over 100% or negative%
		_dockingRatio = Mathf.Clamp(_dockingRatio, 0, 100);
			
		if(_dockingRatio <= 50){
			// The integer range excludes its upper bound, so the penalty is -6 to -2 and the
			// reward below is 2 to 4.
			int _punishment = Random.Range(-6, -1);

			// In tutorial mode the penalty is only reported and is not applied to reputation.
			if(Simulation._tutorial_mode){
				deviation = Simulation.Functions_inst.playerReputationPercent(_punishment);
				string _str = string.Format(StartGame.str_tutorial_tut8b, deviation);
				Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.Message_Tutorial(_str, 2.5f));
			}else{
				Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.playerReputation(_punishment));
				deviation = Simulation.Functions_inst.playerReputationPercent(_punishment);
			}
						
			deviation_str = StartGame.c_str10d; //loss
		}else{
			int _reward = Random.Range(2, 5);
			Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.playerReputation(_reward));
			deviation = Simulation.Functions_inst.playerReputationPercent(_reward);
			
			string _tutStr = string.Format(StartGame.str_tutorial_tut8a, deviation);
			Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.Message_Tutorial(_tutStr, 2.5f));
			deviation_str = StartGame.c_str10c; //win
		}								
	}
	
	/// <summary>
	/// Sums bid winnings, rent from owned ports and boats, less mission items and the port fee, and
	/// credits the total. For example, a bid of 100, rent 50, boats 0, items 30 and fee 20 gives
	/// 100.
	/// </summary>
	public void earningsBreakdown()
	{		
		int totalEarnings = 0;
		
		int x_money = Simulation._bid_earnings; //docking bid
		earningsMsg = StartGame.c_str12a;
		
		if(x_money == 0)			earningsMsgValues = "0" + StartGame.moneySymbol;
		else 						earningsMsgValues = "+" + x_money + StartGame.moneySymbol;
		Simulation._bid_earnings = 0;//reset
		
		totalEarnings += x_money;
			
		int _companyContractEarnings = 0;
		int _pos;
		int _owned3;
		int _reputation_val;
	
		// _owned1 and _owned3 are read as parallel lists: _owned1 gives the position and _owned3
		// indexes the port reputation.
		for(int _w=0; _w<Simulation._owned1.Count; _w++)
		{						
			_pos = Simulation._owned1[_w];
			_owned3 = Simulation._owned3[_w];
			_reputation_val	= Simulation._portsReputation[_owned3];
			
			int _x_money = Simulation.Functions_inst.calculatePriceForRent(_pos, _reputation_val);			
			_companyContractEarnings += _x_money;
		}
		
		earningsMsg += StartGame.c_str12c;
		if(_companyContractEarnings == 0)
			earningsMsgValues += "\n" + "0" + StartGame.moneySymbol;
		else
			earningsMsgValues += "\n" + "+" + _companyContractEarnings + StartGame.moneySymbol;		
		
		totalEarnings += _companyContractEarnings;
		
		//boat company
		int _boatCompanyEarnings = 0;
		int _boatEarnings;
		for(int _a=0; _a<Simulation._boatOwned3.Count; _a++){	
		    // Boats whose name matches the starting boat earn no rent.
		    if(Simulation._boatOwned4[_a] != StartGame.str_startBoatName){
				_boatEarnings = Simulation.Functions_inst.calculateBoatPriceForRent(Simulation._boatOwned3[_a]);
				
				_boatCompanyEarnings += _boatEarnings;
			}
		}						
		
		earningsMsg += StartGame.c_str12d;
		if(_boatCompanyEarnings == 0)
			earningsMsgValues += "\n" + "0" + StartGame.moneySymbol;
		else
			earningsMsgValues += "\n" + "+" + _boatCompanyEarnings + StartGame.moneySymbol;		

		totalEarnings += _boatCompanyEarnings;
					
		//Expenses
		int item_cost = Simulation._missionItems * Simulation._missionTaskCost;
	    Simulation._missionItems = 0; 
	    Simulation._missionTaskCost = 0;
				
		earningsMsg += StartGame.c_str12b;
		if(item_cost == 0)
			earningsMsgValues += "\n" + "0" + StartGame.moneySymbol;
		else
			earningsMsgValues += "\n" + "-" + item_cost + StartGame.moneySymbol;
		totalEarnings -= item_cost;
				
		int _feeEranings = Simulation.Functions_inst.calculatePortFee(Simulation._current_port); //calculate again instead of just getting arrival
		
		earningsMsg += StartGame.c_str12e;
		
		if(_feeEranings == 0)
			earningsMsgValues += "\n" + "0" + StartGame.moneySymbol;
		else
			earningsMsgValues += "\n" + "-" + _feeEranings + StartGame.moneySymbol;
		totalEarnings -= _feeEranings;
		
		totalMsg = StartGame.c_str12f;
		totalMsgValues = totalEarnings.ToString() + StartGame.moneySymbol;
	
		Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.setMoney(int.Parse(Simulation._player_money) + totalEarnings));
	}
}
