/*
 * Runs the boat shop screen, drawn over a live render of a preview boat. The arrow buttons move
 * the shared index Simulation._boat_idx through single boats or whole boat types, skipping index 0
 * and the boat whose bundle the player is currently using. Each move disposes of the old preview
 * and starts LoadBoat, which downloads that boat's asset bundle, spawns a still, self-rotating
 * copy and works out its grade bars and its price or owned state. Accept runs buy_Boat, which pays
 * if needed, records ownership, swaps the player's boat and closes the screen. m_IsLoading blocks
 * new loads and purchases while one is in progress.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BID_Boat : MonoBehaviour {

	public Transform spawnPoint;

	public Texture2D bgTexture;
	public RenderTexture renderTexture;

	public Texture2D arrowLeft;
	public Texture2D arrowRight;

	public Texture2D[] grades;
	public Texture2D boughtTex;

	public AudioClip click;
	public AudioClip stampSound;

	public GUISkin hudSkin;

	private GameObject nextboat;
	private BoatValues bv;

	private float ratio_x;
	private float ratio_y;
	/// <summary>
	/// The GUI is laid out in this 1600x1200 space and scaled per axis to the real screen.
	/// </summary>
	private float nativeHorizontalResolution = 1600;
	private float nativeVerticalResolution = 1200;
	
	private string boatNameStr;
	private string boatTypeStr;
	private string boatDescrStr;
	private int Boat_Speed;
	private int Boat_Control;
	private int Boat_Luxury;
	private int Boat_Cost;

	/// <summary>
	/// Holds the shown boat's price until a purchase succeeds, then the money left after paying,
	/// which is what gets passed to setMoney.
	/// </summary>
	private float price;
	private string priceStr;
	private bool bought = false;
	private bool notEnough = false;
	private bool owned = false;

	private float alpha = 0;

	private Vector3 boat_position;
	private Quaternion boat_rotation;
	private bool m_IsLoading = false;
	private AssetBundle currentBundle;
	private WWW download;
	private Rect m_bidWindowRect;

	public virtual IEnumerator Start() {

		// For example, an 800x600 screen gives 0.5 on both axes, so a 1600-wide rect fills the
		// width. These ratios are only computed here, so a later resolution change is not picked
		// up.
		ratio_x = Screen.width / nativeHorizontalResolution;
		ratio_y = Screen.height / nativeVerticalResolution;
		yield break;
	}

	/// <summary>
	/// Clears the last visit's purchase overlay, money warning, loading block and owned flag each
	/// time the shop is shown.
	/// </summary>
	public virtual void OnEnable() {
		alpha = 0;
		bought = false;
		notEnough = false;
		m_IsLoading = false;
		owned = false;

		Simulation._mode_buyBoat = true;
	}

	public virtual void OnGUI() {
   	    GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(ratio_x, ratio_y, 1f));
       	GUI.skin = hudSkin;

       	GUI.depth = -1;
		GUI.DrawTexture(new Rect(0,0,1600,1200), bgTexture);
		GUI.DrawTexture(new Rect(340,82,920,920), renderTexture);
		GUI.Label(new Rect(600,130,400,35), boatTypeStr, "fntWhiteCenter");
		GUI.Label(new Rect(600,240,400,30), boatDescrStr, "fntWhiteCenter");

		// Owned boats show the owned text in red instead of a price.
		GUI.Label(new Rect(590,270,200,25), StartGame.str_Boat_Price, "fntValuesWhite");
		if (owned)
			GUI.Label(new Rect(810,270,100,25), priceStr, "fntRedLeft");
		else
			GUI.Label(new Rect(810,270,100,25), priceStr, "fntWhite");

		GUI.Label(new Rect(590,300,200,25), StartGame.str_availMoney, "fntValuesWhite");
		GUI.Label(new Rect(810,300,100,25), Simulation._player_money + StartGame.moneySymbol, "fntWhite");


		GUI.Label(new Rect(590,810,200,25), StartGame.str_Boat_Speed, "fntValuesWhite");
		GUI.Label(new Rect(590,840,200,25), StartGame.str_Boat_Control, "fntValuesWhite");
		GUI.Label(new Rect(590,870,200,25), StartGame.str_Boat_Luxury, "fntValuesWhite");
		GUI.Label(new Rect(590,900,200,25), StartGame.str_Boat_Cost, "fntValuesWhite");

		// Boat values run from 1 upward and LoadBoat subtracts 1. For example, a speed value of 3
		// draws grades[2].
		GUI.DrawTexture(new Rect(810,815,102,18), grades[Boat_Speed]);
		GUI.DrawTexture(new Rect(810,845,102,18), grades[Boat_Control]);
		GUI.DrawTexture(new Rect(810,875,102,18), grades[Boat_Luxury]);
		GUI.DrawTexture(new Rect(810,905,102,18), grades[Boat_Cost]);

		// Browsing and buying are ignored while a bundle is loading or a purchase runs. Otherwise a
		// second load would start and dispose of the preview that is still arriving.
		if (GUI.Button(new Rect(445, 100, 75, 75), string.Empty, "arrowLeft")) {
			if (!m_IsLoading) {
				AudioSource.PlayClipAtPoint(click, Vector3.zero);
				previousType();
			}
        }

        if (GUI.Button(new Rect(1080, 100, 75, 75), string.Empty, "arrowRight")) {
			if (!m_IsLoading) {
				AudioSource.PlayClipAtPoint(click, Vector3.zero);
				nextType();
			}
        }

        if (GUI.Button(new Rect(155, 500, 104, 104), string.Empty, "arrowLeft")) {
			if (!m_IsLoading){
				AudioSource.PlayClipAtPoint(click, Vector3.zero);
				previousBoat();
			}
        }

        if (GUI.Button(new Rect(1320, 500, 104, 104), string.Empty, "arrowRight")) {
			if (!m_IsLoading){
				AudioSource.PlayClipAtPoint(click, Vector3.zero);
				nextBoat();
			}
        }
		if (bought) {
			// alpha is driven by FadeOnGUIAlpha, so the stamp fades from half opacity to nothing.
			GUI.color = new Color(1, 1, 1, alpha);
			GUI.DrawTexture(new Rect(610,462,388,276), boughtTex);
		}
		if (GUI.Button(new Rect(620,1040,82,82), string.Empty, "bidAcceptButton")) {
			if (!m_IsLoading) {
				AudioSource.PlayClipAtPoint(click, Vector3.zero);
				StartCoroutine(buy_Boat(boatNameStr, boatDescrStr));
			}
		}

        // Leaving is not blocked by m_IsLoading. It turns off the wake object, ends buy mode and
        // destroys any preview and bundle.
        if (GUI.Button(new Rect(880,1040,82,82), string.Empty, "bidSkipButton")) {
			AudioSource.PlayClipAtPoint(click, Vector3.zero);
			Simulation._wakeObject.SetActiveRecursively(false);
        	closeHUD();
        	disposeAsset();
        }
		if (notEnough)
			GUI.Label(new Rect(700,1000,200,25), StartGame.str_NotEnoughMoney, "fntValuesRed");
	}

	//load Boats
	public virtual IEnumerator LoadBoat(string url, string boat_Descr) {
		m_IsLoading = true;
		// For example, a boat name "X" becomes the base URL followed by "X.assetbundle".
		string fullUrl = Simulation.Functions_inst.GetBaseUrl() + url + ".assetbundle";

		WWW cachedDownload = new WWW(fullUrl);
        yield return cachedDownload;

        // On a download error or a missing bundle, the loading block is lifted and the previous
        // values stay on screen.
        if (cachedDownload.error != null) {
            Debug.LogError(cachedDownload.error);
            cachedDownload.Dispose();
            cachedDownload = null;
            m_IsLoading = false;
            yield break;
        }
        currentBundle = cachedDownload.assetBundle;
        
        cachedDownload.Dispose();
        cachedDownload = null;

        if (currentBundle == null) {
            m_IsLoading = false;
            yield break;
        }
        
        GameObject go = currentBundle.mainAsset as GameObject;
        if (go != null) {
            // The preview is made kinematic and only spins. Its driving and bobbing scripts are
            // switched off so it stays at the spawn point.
            nextboat = Instantiate(go, spawnPoint.position, Quaternion.identity) as GameObject;
            nextboat.tag = "NPC";
            nextboat.rigidbody.isKinematic = true;
            nextboat.GetComponent<SelfRotate>().enabled = true;
            nextboat.GetComponent<MoveBoat>().enabled = false;
            nextboat.GetComponent<BobbingBoat>().enabled = false;
            bv = nextboat.GetComponent<BoatValues>();
	        // Values 0 to 3 are speed, control, luxury and cost, and they set the grade bars.
	        Boat_Speed = bv.boatValues[0] - 1;
	        Boat_Control = bv.boatValues[1] - 1;
	        Boat_Luxury = bv.boatValues[2] - 1;
	        Boat_Cost = bv.boatValues[3] - 1;

	        // Sailboats have two child renderers hidden and their Sailboat script disabled for the
	        // preview.
	        if (bv.boatType == Simulation.BoatType.SAILBOAT) {
				nextboat.transform.Find("MazemenoBack").renderer.enabled = false;
				nextboat.transform.Find("MazemenoFront").renderer.enabled = false;
	        	nextboat.GetComponent<Sailboat>().enabled = false;
			}

			// Ownership is matched by description text against _boatOwned1, the same list buy_Boat
			// adds to.
			owned = false;
			for (int i = 0; i < Simulation._boatOwned1.Count; i++) {
				if (boat_Descr == Simulation._boatOwned1[i])
					owned = true;
			}
			if (owned)
				priceStr = StartGame.str_owned;
			else {
				// The price comes from the cost value alone, and buy_Boat compares it with the
				// player's money.
				price = Simulation.Functions_inst.calculateBoatPrice(bv.boatValues[3]);
				priceStr = price + StartGame.moneySymbol;
			}
        } else
            Debug.LogError("Couldnt load Boat");
        
        m_IsLoading = false;
	}

	/// <summary>
	/// Opens the shop on the current index. If that boat is the one already in use, it steps one
	/// forward, wrapping from the end back to 1.
	/// </summary>
	public virtual void showSelection() {
		if (Simulation._currentBoatBundle != null && Simulation._currentBoatBundle.Contains(Simulation._boatName[Simulation._boat_idx])) {
			Simulation._boat_idx++;
			if (Simulation._boat_idx == Simulation._boatType.Count)
				Simulation._boat_idx = 1;
		}

		boatNameStr = Simulation._boatName[Simulation._boat_idx];
		boatTypeStr = Simulation._boatType[Simulation._boat_idx];
		boatDescrStr = Simulation._boatDescr[Simulation._boat_idx];

		disposeAsset();
		StartCoroutine(LoadBoat(boatNameStr, boatDescrStr));

		Simulation._selectBoat.SetActiveRecursively(true);
	}

	public virtual void nextBoat() {
		notEnough = false;
		// Forward step with wraparound over 1..Count-1. For example, with Count 5 and index 4 it
		// goes 5, then wraps to 1. If boat 1 is in use it moves to 2.
		Simulation._boat_idx++;
		if (Simulation._boat_idx == Simulation._boatType.Count)
			Simulation._boat_idx = 1;
		if (Simulation._currentBoatBundle != null && Simulation._currentBoatBundle.Contains(Simulation._boatName[Simulation._boat_idx]))
			Simulation._boat_idx++;
		
		if (Simulation._boat_idx == Simulation._boatType.Count)
			Simulation._boat_idx = 1;
		
		boatNameStr = Simulation._boatName[Simulation._boat_idx];
		boatTypeStr = Simulation._boatType[Simulation._boat_idx];
		boatDescrStr = Simulation._boatDescr[Simulation._boat_idx];

		disposeAsset();
		StartCoroutine(LoadBoat(boatNameStr, boatDescrStr));
	}
	
	public virtual void previousBoat() {
		notEnough = false;
		// Backward step. For example, with Count 5 and index 1 it goes to 0, then wraps to 4. If
		// boat 4 is in use it moves to 3.
		Simulation._boat_idx--;
		if (Simulation._boat_idx < 1)
			Simulation._boat_idx = Simulation._boatType.Count - 1;
		if (Simulation._currentBoatBundle != null && Simulation._currentBoatBundle.Contains(Simulation._boatName[Simulation._boat_idx]))
			Simulation._boat_idx--;
		
		if (Simulation._boat_idx < 1)
			Simulation._boat_idx = Simulation._boatType.Count - 1;
		
		boatNameStr = Simulation._boatName[Simulation._boat_idx];
		boatTypeStr = Simulation._boatType[Simulation._boat_idx];
		boatDescrStr = Simulation._boatDescr[Simulation._boat_idx];

		disposeAsset();
		StartCoroutine(LoadBoat(boatNameStr, boatDescrStr));
	}

	public virtual void previousType() {
		
		notEnough = false;
		
		indexToPreviousType(boatTypeStr);
		
		boatNameStr = Simulation._boatName[Simulation._boat_idx];
		boatTypeStr = Simulation._boatType[Simulation._boat_idx];
		boatDescrStr = Simulation._boatDescr[Simulation._boat_idx];
		
		disposeAsset();
		StartCoroutine(LoadBoat(boatNameStr, boatDescrStr));
		
	}
	
	public virtual void nextType() {
		
		notEnough = false;
		indexToNextType(boatTypeStr);
		
		boatNameStr = Simulation._boatName[Simulation._boat_idx];
		boatTypeStr = Simulation._boatType[Simulation._boat_idx];
		boatDescrStr = Simulation._boatDescr[Simulation._boat_idx];
		
		disposeAsset();
		StartCoroutine(LoadBoat(boatNameStr, boatDescrStr));
	}

	/// <summary>
	/// Looks up the given type in _boatTypes and moves to the previous one, wrapping to the last.
	/// If the type is not found, newtype stays 0. _boatTypesIdx gives the boat index to show for
	/// that type. Skipping the boat in use steps forward, as in indexToNextType.
	/// </summary>
	public virtual void indexToPreviousType(string type) {
		int i = 0;
		int newtype = 0;
		while (i < Simulation._boatTypes.Count) {
			if (Simulation._boatTypes[i] == type) {
				newtype = i - 1;
				if (newtype < 0)
					newtype = Simulation._boatTypes.Count - 1;

				break;
			}
			i++;
		}
		Simulation._boat_idx = Simulation._boatTypesIdx[newtype];
		if (Simulation._currentBoatBundle != null && Simulation._currentBoatBundle.Contains(Simulation._boatName[Simulation._boat_idx]))
			Simulation._boat_idx++;
		if (Simulation._boat_idx == Simulation._boatType.Count)
			Simulation._boat_idx = 1;
	}
	
	/// <summary>
	/// Same lookup as indexToPreviousType but moves to the next type. The last type wraps to 0, and
	/// an unknown type also lands on 0.
	/// </summary>
	public virtual void indexToNextType(string type) {
		int i = 0;
		int newtype = 0;
		while (i < Simulation._boatTypes.Count) {
			if (Simulation._boatTypes[i] == type) {
				newtype = i + 1;
				if (newtype == Simulation._boatTypes.Count)
					newtype = 0;
				break;
			}
			i++;
		}
		Simulation._boat_idx = Simulation._boatTypesIdx[newtype];
		if (Simulation._currentBoatBundle != null && Simulation._currentBoatBundle.Contains(Simulation._boatName[Simulation._boat_idx]))
			Simulation._boat_idx++;
		if (Simulation._boat_idx == Simulation._boatType.Count)
			Simulation._boat_idx = 1;
	}

	/// <summary>
	/// Unload(true) also destroys assets loaded from the bundle, so each new load starts without
	/// the previous bundle still held.
	/// </summary>
	public virtual void disposeAsset() {
		if (nextboat != null) {
			Destroy(nextboat);
		}

		if (currentBundle != null) {
            currentBundle.Unload(true);
            currentBundle = null;
        }
	}

	public virtual IEnumerator buy_Boat(string boatName, string boat_Descr) {
		// The shop stays blocked until it is enabled again or the next preview has loaded. Owned
		// boats skip payment and only swap the boat in.
		m_IsLoading = true;
		// Only an unowned boat is paid for. Simulation._player_money is a string and is parsed
		// here.
		if (priceStr != StartGame.str_owned) {
			int player_money = int.Parse(Simulation._player_money);
			if (price <= player_money) {
				notEnough = false;
				
				// For example, with money 1000 and price 300, price becomes 700. That value later
				// goes to setMoney.
				price = player_money - price;
				Simulation._player_damage = -547;

				bought = true;
				AudioSource.PlayClipAtPoint(stampSound, Vector3.zero);
				// Waits out the two-second stamp fade before the ownership lists are updated.
				yield return StartCoroutine(FadeOnGUIAlpha(2f, Fade.Out));

				// The four owned lists are filled in step: description, type, price paid and cost
				// value.
				Simulation._boatOwned1.Add(boat_Descr);
				Simulation._boatOwned4.Add(boatTypeStr);
				int buyprice = Simulation.Functions_inst.calculateBoatPrice(bv.boatValues[3]);
				Simulation._boatOwned2.Add(buyprice);
				Simulation._boatOwned3.Add(bv.boatValues[3]);

			} else {
				notEnough = true;
				m_IsLoading = false;
				yield break;
			}
		}

		// Each rope link's rope is torn down before its object is destroyed, since the old boat is
		// about to go.
		GameObject[] ropes = GameObject.FindGameObjectsWithTag("ropeLink");
		foreach (GameObject rope in ropes){
	        Rope2 rope_script = rope.GetComponent<Rope2>();
	        rope_script.DestroyRope();
	        Destroy(rope);
		}
		
		// The new boat is placed at the parking zone, and the old boat and its bundle are
		// released.
		Simulation._player_boat = boatName;
		Simulation._player_position = Simulation._parkingZone.transform.position;
		Simulation._player_rotation = Simulation._parkingZone.transform.localRotation;
		Destroy(Simulation._boat);
		if (Simulation._currentBoatBundle != null) {
            Simulation._currentBoatBundle.Unload(true);
            Simulation._currentBoatBundle = null;
        }
		Simulation._boat = nextboat;
		disposeAsset();
		// The half-second pause comes before Simulation spawns the player boat. The screen stays
		// up another 1.5 seconds before closing.
		yield return new WaitForSeconds(0.5f);
		Simulation Simulation_inst = FindObjectOfType(typeof(Simulation)) as Simulation;
		Simulation_inst.StartCoroutine(Simulation_inst.InstantiateBoatAsPlayer());
		
		yield return new WaitForSeconds(1.5f);
		closeHUD();

		// Money is set only after the screen closes, and only for a boat that was paid for.
		if (priceStr != StartGame.str_owned)
			Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.setMoney((int)price));
	}
	
	public virtual void closeHUD () {
		Simulation._selectBoat.SetActiveRecursively(false);
		Simulation.KeyPress_inst.hideMenu();

		Simulation._mode_buyBoat = false;
	}
	
	public virtual IEnumerator FadeOnGUIAlpha(float timer, Fade fadeType) {
        float start = (fadeType == Fade.In) ? 0 : 1f;
        float end = (fadeType == Fade.In) ? 1f : 0;

        float i = 0;
        // i moves from 0 to 1 at deltaTime/timer per frame. With timer 2 at 60 frames per second
        // that is about 120 frames. The result is halved, so alpha peaks at 0.5.
        float step = 1f / timer;
        while (i < 1f) {
            i += step * Time.deltaTime;
            alpha = Mathf.Lerp(start, end, i) * 0.5f;
            yield return null;
        }
    }
}
