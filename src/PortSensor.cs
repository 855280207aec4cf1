using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using RandomSample;



/// <summary>
/// One sensor per port zone. While the player's boat is inside the zone it owns the spawned visitor
/// boats and tourists, the parking label and the kavos objects under its parent.
/// </summary>
[System.Serializable]
public class PortSensor : MonoBehaviour
{
	public int portNo;
	public GameObject parkingLabel;
	public Transform[] Props;
	public Transform[] spotsPrefabs; // spawnpoints for tourists
	public Texture2D[] rankTitles;
	
	
	
	
	private int PropsCount;
	private List<GameObject> boatsInstantiated;
	private List<GameObject> touristsInstantiated;
	private int noOfTourists;
	private bool placed;
	
	
	
	/// <summary>
	/// Props must hold at least one transform, and each needs a renderer. portNo indexes
	/// Simulation._ports, so it must be a valid port index.
	/// </summary>
	public virtual void  Start (){
		PropsCount=Props.Length;
		for(int i=0;i<PropsCount;i++)
			Props[i].renderer.enabled=false; // do not show helper arrows
		placed=false;
		enableKavous(false);
		TextMesh t=parkingLabel.GetComponentInChildren<TextMesh>();
		t.text=Simulation._ports[portNo];
		
		// The label is filled in here and hidden, so entering the port only has to switch it on.
		parkingLabel.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// This runs as a coroutine so that setup starts a frame after the trigger fires.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter (Collider hit) {
		if(hit==null)
			yield break;
		
		if(hit.gameObject.layer!=  LayerMask.NameToLayer("MyBoat"))
			yield break;
		
		// A second enter while docked must not spawn a second set of boats and tourists.
		if(Simulation._mode_port)	// player is already docked - we do not need to load content - User have probably entered a second time
			yield break;
		
		if(Simulation._mode_buyBoat) 	// player is buying a boat
			yield break;	// do not load port content - it'll just be a waste of time
		
		// Waiting one frame means the checks above still hold on the frame the trigger fired, but
		// not necessarily when setup runs.
		yield return null;
		
		
		// The placed flag keeps setup to once per visit. It is cleared only by OnTriggerExit or
		// exitPort.
		if (!placed){
			// _current_port must be set before determineTouristsAndReputation and
			// displayReputation, because both use it as an index into _portsReputation.
			Simulation._current_port		= portNo;
			Simulation._selectedDock		= transform.parent.gameObject;
			
			// allow our players to dock and move the boat in the special zone
			Simulation._parkingZone.active 	= true;
			Simulation._parkingZone.renderer.enabled = true;
			Simulation._parkingZone.renderer.material.color = new UnityEngine.Color(0.5f,0.5f,0.5f,1.0f) ;
			
			// now spawn NPC boats
			StartCoroutine("randomPlaceBoats");
			
			// Assigns a number of tourists for this port
			determineTouristsAndReputation();
			StartCoroutine("randomPlaceTourists"); // Instantiate Tourists
			
			
			
			enableKavous(true);
			
			
			parkingLabel.SetActiveRecursively (true);	// display information label
			displayReputation();	// display the reputation label

			
			// Bidders are chosen again on every visit and overwrite the previous list.
			setBidders(); // There are now three other ports which willing to participate in this Uber game
			
			// Just arrived at this Port
			Simulation.Functions_inst.Message_Help_Always( (Simulation._ports[portNo] + (StartGame.str_tutorial_AlwaysF)) );
  				
  			// A destination of -1 means none is set, so a different tutorial hint is shown.
  			if (Simulation._destination_port== -1)
  				Simulation.Functions_inst.Message_Help("6",StartGame.str_tutorial_6);
  			else
      			Simulation.Functions_inst.Message_Help("k",StartGame.str_tutorial_K);
      		
			placed=true;
    		
    		///------------------------  DEBUG
    		Debug.Log("@@"+ Time.time + " ENTER PORT: " + portNo);
		}
		
	}
	
	public virtual void OnTriggerExit (Collider hit) {
		// Unlike OnTriggerEnter, hit is not null-checked here.
		if (hit.gameObject.layer!= LayerMask.NameToLayer("MyBoat")){
			return;
		}
		
		
		// While docked, leaving the trigger does not tear the port down. exitPort does that
		// instead.
		if(Simulation._mode_port)	// player is already docked - we do not need to unload content - User have probably exited accidentally
			return;	// wait for him to press SPACE or as per game rules
			
		
		
		
		if (placed) { // we left the port
				
			Simulation._current_port= -1;
			Simulation._selectedDock= null;
			
			// restore that myBoat can move without restrictions
			Simulation._parkingZone.active 		= false;
			
			parkingLabel.SetActiveRecursively (false);
			
			
			// stop the spawning still under way, then remove NPC boats -->Garbage Collection
			StopCoroutine("randomPlaceBoats");
			StopCoroutine("randomPlaceTourists");
			StartCoroutine(removeBoats());
			// remove tourists -->garbage collection
			StartCoroutine(removeTourists());
			
			enableKavous(false);
			
			placed=false;
			
			
			///------------------------  DEBUG
    		Debug.Log("@@"+ Time.time + " EXIT PORT: " + portNo);
    		
		}
		
	}
	
	/// <summary>
	/// This is the same teardown as OnTriggerExit, but without the layer and docked checks, so it
	/// can be called while docked.
	/// </summary>
	public virtual void exitPort (){
		Simulation._current_port= -1;
		Simulation._selectedDock= null;
		
		// restore that myBoat can move without restrictions
		Simulation._parkingZone.active 		= false;
		
		parkingLabel.SetActiveRecursively (false);
		
		
		// stop the spawning still under way, then remove NPC boats -->Garbage Collection
		StopCoroutine("randomPlaceBoats");
		StopCoroutine("randomPlaceTourists");
		StartCoroutine(removeBoats());
		// remove tourists -->garbage collection
		StartCoroutine(removeTourists());
		
		enableKavous(false);
		
		placed=false;
		
		///------------------------  DEBUG
    	Debug.Log("@@"+ Time.time + " EXIT PORT MANUALLY: " + portNo);
	}
	
	public virtual void enableParkingLabel ()
	{
		// The label is activated before its components are toggled, so the enabled flags apply to
		// an active object.
		parkingLabel.SetActiveRecursively(true);  // Do not delete this!
		
		// The destination port's label ping-pongs and every other label rotates, so exactly one of
		// the two behaviours is ever on.
		if(Simulation._destination_port==portNo){
			
			parkingLabel.GetComponent<SelfRotateLabel>().enabled =false;
			parkingLabel.GetComponent<SelfPingPongLabel>().enabled = true;
		}else{
			parkingLabel.GetComponent<SelfRotateLabel>().enabled =true;
			parkingLabel.GetComponent<SelfPingPongLabel>().enabled = false;
		}
			
	}
	
	public virtual void enableKavous (bool ind)
	{
		// This matches every child of the parent whose name contains "kavos", anywhere in the
		// name, and is case-sensitive.
		foreach (Transform t in this.transform.parent.gameObject.transform) 
		{
			if(t.gameObject.name.IndexOf("kavos")==-1)
				continue;
			
			if (ind)
			{
				t.gameObject.active=true;
				
			}
			else
			{
				t.gameObject.active=false;
				
			}
		}
		
		
		
	}
	
	/// <summary>
	/// _current_port must already be set. Reputation goes into bands of two, for example 0–1 gives
	/// rankTitles[0] and 4–5 gives rankTitles[2]; 10 and above give rankTitles[5], so rankTitles
	/// needs at least 6 entries.
	/// </summary>
	public virtual void displayReputation (){
		GameObject target=parkingLabel.transform.Find("PortReputation").gameObject;
		int rep=Simulation._portsReputation[Simulation._current_port];
		if (rep<2)
			target.renderer.material.SetTexture("_MainTex",rankTitles[0]);
		else if (rep<4)
			target.renderer.material.SetTexture("_MainTex",rankTitles[1]);
		else if (rep<6)
			target.renderer.material.SetTexture("_MainTex",rankTitles[2]);
		else if (rep<8)
			target.renderer.material.SetTexture("_MainTex",rankTitles[3]);
		else if (rep<10)
			target.renderer.material.SetTexture("_MainTex",rankTitles[4]);
		else
			target.renderer.material.SetTexture("_MainTex",rankTitles[5]);
		
	}
	
	public virtual void setBidders (){
		//  Generate three random Ports to join Bidding War.
		Simulation._bidders = new List<int>();
		// This draws 3 distinct values from a population of 9, as port indices for the bidding
		// war.
		int[] tmp =RandFuncs.SampleRemove(9,3);
		Simulation._bidders.Add(tmp[0]);
		Simulation._bidders.Add(tmp[1]);
		Simulation._bidders.Add(tmp[2]);
	}
	
	
	/// <summary>
	/// The player's boat type is skipped by comparing its name with "(Clone)" stripped against the
	/// prefab names.
	/// </summary>
	public virtual IEnumerator randomPlaceBoats () {
		// delete my boat
		string name=Simulation._boat.name.Replace("(Clone)",string.Empty);
		
		// The walk starts at a random prop and wraps around the array, so every prop is visited
		// once. The starting prop itself is visited last.
		int from=Random.Range(0,PropsCount);int ind=from;
		GameObject boatSpawn=null;	// my boat who is docking
		
			boatsInstantiated = new List<GameObject>();
		
		
		// move parking zone near to the spawn prop
		Simulation._parkingZone.transform.position=Props[ind].position;		  // move zone to-->didn't move because this is SNAPED to my boat
		Simulation._parkingZone.transform.rotation=Props[ind].rotation;		  // Rotate zone to-->didn't move because this is SNAPED to my boat
		
		parkingLabel.transform.position=Simulation._parkingZone.transform.position;// label is moved to zone


		int labelHeight;	// height of label
		int prefabIndex;
		Vector3 labelPos;
		

		
		// The label's height is fixed at y = 26 in world units.
		labelHeight=26;
		labelPos=parkingLabel.transform.position;
		labelPos.y=labelHeight;
		parkingLabel.transform.position=labelPos;
		
		
		// spawn random boat(type and rotation) at random prop of current port
		do	// iterate though all the props
		{
			yield return null;
			try{	// Error if Port has only one or no prop
				ind+=1;
				if (ind==PropsCount)
					ind=0;
			} catch(System.Exception e){
				print("Port number " + portNo + " reports : " + e.Message);
				break;
			}
			// Random.Range(0,3) with ints returns 0, 1 or 2, so about two thirds of the free props
			// get a boat.
			int mightNotBeEmpty=Random.Range(0,3);
			
			prefabIndex= Random.Range(0,Simulation._boatPrefabs.Length);
			// If the random prefab matches the player's boat, that prop is simply left empty and
			// no other type is tried.
			if (name!=Simulation._boatPrefabs[prefabIndex])
			{
				if (mightNotBeEmpty>0)
				{
					
					boatSpawn = Instantiate(Resources.Load("NPCBoats/"+Simulation._boatPrefabs[prefabIndex]),Props[ind].position,Props[ind].rotation) as GameObject;
					
					
					// add this NPC Boats to a list
					boatsInstantiated.Add(boatSpawn); // add a new boat to the list
					
					setNPCBoat(boatSpawn);
					
					yield return null;
					
				}
			}
		}while(ind!=from);	// until all spawn points are visited
		
	}
	
	public virtual void determineTouristsAndReputation (){
		// A cruise ship within 250 units of the camera overrides reputation: 7 tourists.
		if ( (Simulation._cruiseShip.transform.position - Simulation._camera.transform.position).magnitude < 250				// if cruise ship is close
		)
			noOfTourists=7;
		else if (Simulation._portsReputation[Simulation._current_port]>7)	// if reputation is RoyalFlush
			noOfTourists=6;
		else if (Simulation._portsReputation[Simulation._current_port]>4)	// if reputation greater than FullHouse
			noOfTourists=5;
		else
			noOfTourists=Random.Range(4,6);	//4 to 5	// Random
		
		
	}
	
	
	public virtual IEnumerator randomPlaceTourists () {	// Random Tourists, different gender, Type and location
	
		
		string animName=null;
		
		
		touristsInstantiated = new List<GameObject>();
    	
    	print("@@ noOfTourists="+noOfTourists);
    	// Drawing without replacement needs noOfTourists no larger than either the prefab count or
    	// the spawn count; up to 7 can be requested.
    	int[] numTourists =RandFuncs.SampleRemove(Simulation._touristPrefabs.Length,noOfTourists);	
    	// numbers from 0 to (Simulation._touristPrefabs.Length-1), without replacement. Type of tourist
    	int[] numSpots =RandFuncs.SampleRemove(spotsPrefabs.Length,noOfTourists);	
    	// numbers from 0 tp (spotsPrefabs.Length-1), without replacement. Spawn point of tourist
    	
    	
    	    	
    	for(int i=0;i<noOfTourists;i++)
    	{
    		
    		string spawn_name=spotsPrefabs[numSpots[i]].gameObject.name;	// name of spawnpoint
    		
    	// spawn animation type
    	
    		GameObject touristPrefab = Instantiate(Resources.Load("Characters/"+Simulation._touristPrefabs[numTourists[i]]),spotsPrefabs[numSpots[i]].position,spotsPrefabs[numSpots[i]].rotation) as GameObject;
  			touristsInstantiated.Add(touristPrefab); // add a new tourist to the list
    	
    	
    	
    	//touristPrefab is a Empty gameObject with all the scripts, but missing mesh and materials, added for constructions reasons
    	//Mesh has been added in the inspector of the Prefab
    	touristPrefab.GetComponentInChildren<SelfRotateLabel>().enabled = true;
    	touristPrefab.GetComponentInChildren<ClickMan>().enabled = true; // Interaction with the local characters
    	touristPrefab.GetComponentInChildren<ScaleToCameraDistance>().enabled = true;	// Scalie the HUD text to camera distance
    	
    	
    	
    	// The upper bound of Length is exclusive, so any animation in the list can be chosen.
    	if (spawn_name=="spawn1")
    		animName=Simulation._spotsAnimation1[Random.Range(0,Simulation._spotsAnimation1.Length)];
    	else if (spawn_name=="spawn2")
    		animName=Simulation._spotsAnimation2[Random.Range(0,Simulation._spotsAnimation2.Length)];
    	else if (spawn_name=="spawn3")
    		animName=Simulation._spotsAnimation3[Random.Range(0,Simulation._spotsAnimation3.Length)];
    	else if (spawn_name=="spawn5")
    		animName=Simulation._spotsAnimation5[Random.Range(0,Simulation._spotsAnimation5.Length)];
    	else if (spawn_name=="spawn4")	//------> additional path, therefore no rotation requested
    	{
    		animName=Simulation._spotsAnimation4[Random.Range(0,Simulation._spotsAnimation4.Length)];
    		
    		// Reparenting under the spawn point means removeTourists still destroys it through the
    		// list.
    		touristPrefab.transform.parent = spotsPrefabs[numSpots[i]];	// paths can only be followed by children of NPC/path
    		
    		touristPrefab.GetComponent<HumanPath>().enabled = true; // let man do a walk on a spline...
    	}
    	// Spawn names other than spawn1 to spawn5 leave animName at the previous tourist's value,
    	// or null for the first one.
    	touristPrefab.GetComponentInChildren<Animation>().Play(animName,PlayMode.StopAll);	// run via anim player
    	yield return null;
    	
    	}
    	

		
	}
	
	
	public virtual IEnumerator removeBoats () {
		int i;
		// Entries are set to null rather than removed, so indices stay stable across the yields.
		// The list is replaced on the next visit, so this visit's list is kept here.
		List<GameObject> boats = boatsInstantiated;
		for (i = 0; i < boats.Count; i++) {
			if (boats[i]==null)
				continue;
			
			GameObject.Destroy(boats[i]);	// Destroy all boat boats who have been created
			boats[i]=null;	// although we did destroy and remove the list Object - the system might not have released the memory yet....
			yield return null;
			
		}
	}
	
	
	public virtual IEnumerator removeTourists() {
		
		List<GameObject> tourists = touristsInstantiated;	// this visit's list, as in removeBoats
		for (int i = 0; i < tourists.Count; i++) {
			if (tourists[i]==null)
				continue;
			GameObject.Destroy(tourists[i]);	// Destroy all tourists who have been created
			tourists[i]=null;	// although we did destroy and remove the list Object - the system might not have released the memory yet....
			yield return null;
		}
	
	}
	
	
	/// <summary>
	/// The NPC boat is turned into a static prop: it has no gravity, its height is frozen, and the
	/// bobbing script replaces buoyancy.
	/// </summary>
	public virtual void setNPCBoat(GameObject _npcboat) {
		_npcboat.rigidbody.useGravity = false;
		_npcboat.rigidbody.mass = 3000;
		_npcboat.transform.rigidbody.constraints = RigidbodyConstraints.FreezePositionY;
		
		_npcboat.GetComponent<BobbingBoat>().enabled = true;
		_npcboat.GetComponent<BoyancyNPC>().enabled = false;
		
		// find the audiosource and stop
		AudioSource audioSource=_npcboat.GetComponent<AudioSource>();
		if (audioSource!=null)
			audioSource.Stop();
		
		
		ParticleEmitter smokeCananon=_npcboat.GetComponentInChildren<ParticleEmitter>();
		if (smokeCananon!=null)
			smokeCananon.emit  = false;
		
		// hide label
		Transform label=_npcboat.transform.Find("Label");
		if (label!=null)
			label.gameObject.active=false;
			
		// hide sails
		Transform frontSail=_npcboat.transform.Find("FrontSail");
		if (frontSail!=null)
		{
			frontSail.renderer .enabled=false;
			
			// This assumes every prefab with a FrontSail also has MainSail/BackSail.
			Transform backSail=_npcboat.transform.Find("MainSail/BackSail");
			backSail.renderer.enabled=false;
		}
	}
}
