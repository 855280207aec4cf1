/*
 * Shared game helpers kept on one MonoBehaviour and called through Simulation, reading and writing
 * mostly static fields on Simulation, HUD_top, Navigate and TimeOfDay. The coroutines (setMoney,
 * playerReputation, Message_Tutorial, bringSails*, loadArea) must be started with StartCoroutine,
 * because their effects arrive over several frames. Price formulas scale with the player's
 * reputation, which other methods keep clamped to 1..547. Owned properties live in parallel lists
 * that addToProperties and removeFromProperties keep index-aligned, and SavePrefs and GetPrefs
 * round-trip most of this state through PlayerPrefs under fixed key names.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class Functions : MonoBehaviour
{

	public virtual string GetBaseUrl()
	{
		return (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor) ? RuntimeServices.op_Addition(RuntimeServices.op_Addition("file://", Application.dataPath), "/../bundles/") : ((Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer) ? "../bundles/" : ((Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.WindowsPlayer) ? RuntimeServices.op_Addition(RuntimeServices.op_Addition("file://", Application.dataPath), "/../bundles/") : "bundles/"));
	}

	/// <summary>
	/// Counts the displayed money string toward the new amount while the count sound plays, then
	/// writes the exact target, so the last value shown never depends on frame timing.
	/// </summary>
	public virtual System.Collections.IEnumerator setMoney(int money)
	{
		// i grows by 0.7 times the frame time, so the animation lasts about 1/0.7, roughly 1.43
		// seconds, whatever the frame rate.
		float step = 0.7f;
		float i = 0;
		int currentMoney = int.Parse(Simulation._player_money);
		int money_step;

		if (currentMoney > money)	// decrease value
		{
			HUD_top.fontType = "topDigitalEnlarged";
			Simulation._moneycount_snd.audio.Play();
			// The step is a fifth of the gap in whole units, taken each frame. From 1000 down to 0
			// the step is 200, so the display reaches 0 after five frames and then stays there. A
			// gap under 5 gives a step of 0, so the shown value only jumps at the end.
			money_step = (currentMoney - money) / 5;
			while (i < 1)
			{
				i += step * Time.deltaTime;
				// The guard stops the decrement once the running value is no longer positive. The
				// exact target is written after the loop in any case.
				if (currentMoney > 0) currentMoney -= money_step;
				Simulation._player_money = currentMoney.ToString();
				yield return null;
			}
			Simulation._player_money = money.ToString();
			HUD_top.fontType = "topDigital";
			Simulation._moneycount_snd.audio.Stop();
		}
		else if (currentMoney < money)	// increase value
		{
			HUD_top.fontType = "topDigitalEnlarged";
			Simulation._moneycount_snd.audio.Play();
			money_step = (money - currentMoney) / 5;
			while (i < 1)
			{
				i += step * Time.deltaTime;
				currentMoney += money_step;
				Simulation._player_money = currentMoney.ToString();
				yield return null;
			}
			Simulation._player_money = money.ToString();
			HUD_top.fontType = "topDigital";
			Simulation._moneycount_snd.audio.Stop();
		}
		// A negative balance ends the game after a 3 second pause. This check also runs when the
		// money did not change.
		if (money < 0)
		{
			yield return new WaitForSeconds(3);
			Simulation.Pause_inst.terminateGame();
		}
	}

	public virtual int calculateBoatPrice(int boatCost)
	{
		// For example, cost 3 at reputation 40 gives 3*2200 + 40*4 = 6760.
		return boatCost * 2200 + Simulation._player_reputation * 4;
	}

	/// <summary>
	/// The price is computed from boatValue, and boatCost is not used. Half of that price is
	/// rounded up, so 6760 becomes 3380.
	/// </summary>
	public virtual int calculateBoatPriceForSale(int boatValue, int boatCost)
	{
		int boatPrice = calculateBoatPrice(boatValue);
		return Mathf.CeilToInt(boatPrice * 0.5f);
	}

	public virtual int calculateBoatPriceForRent(int boatCost)
	{
		// The integer division happens before the float cast, so the ceiling never rounds anything
		// up. Cost 3 at reputation 40 gives 12000/547 = 21, so the result is 71.
		return 50 + Mathf.CeilToInt((float)(boatCost * 100 * Simulation._player_reputation / 547));
	}

	public virtual int calculatePortFee(int current_port)
	{
		// The player reputation divided by 3 is also integer division. With town reputation 2 and
		// player reputation 40: 50 + 110 + 13 = 173.
		return 50 + Simulation._portsReputation[current_port] * 55 + Mathf.CeilToInt((float)(Simulation._player_reputation / 3));
	}

	/// <summary>
	/// Returns the rent and, as a side effect, stores the two surcharges as display strings with
	/// the money symbol.
	/// </summary>
	public virtual int calculatePriceForRent(int propertyId, int townrep)
	{
		int baseRent = Simulation._propertiesRentCost[propertyId];
		int townIncrease = 0;
		// Each town reputation point adds 3% of the base rent, rounded up. A base of 1000 at town
		// reputation 2 adds 60.
		if (townrep > 0) townIncrease = Mathf.CeilToInt(baseRent * 0.03f * townrep);
		Simulation._increaseByTownStr = RuntimeServices.op_Addition(townIncrease.ToString(), StartGame.moneySymbol);
		int similarOwnedProps = 0;
		int countSimilarProps = Simulation._propertiesSimilarOwned[propertyId];
		// Each property of the same id already owned adds 1%, so owning one already adds 10 to
		// 1000, for a total of 1070.
		if (countSimilarProps > 0) similarOwnedProps = Mathf.CeilToInt(baseRent * 0.01f * countSimilarProps);
		Simulation._increaseBySimilarStr = RuntimeServices.op_Addition(similarOwnedProps.ToString(), StartGame.moneySymbol);
		return baseRent + similarOwnedProps + townIncrease;
	}

	/// <summary>
	/// Appends one entry to each parallel ownership list so that index i refers to the same
	/// property in every list. The current-price list always starts at 0.
	/// </summary>
	public virtual void addToProperties(int propertyId, int buyPrice, int portId, int rent, int propertyFile)
	{
		Simulation._owned1.Add(propertyId);
		Simulation._ownedProperties = Simulation._owned1.Count.ToString();
		Simulation._owned2.Add(buyPrice);
		Simulation._owned3.Add(portId);
		Simulation._owned5.Add(0);
		Simulation._owned6.Add(propertyFile);
		// The same-id counter feeds the 1% surcharge in calculatePriceForRent.
		Simulation._propertiesSimilarOwned[propertyId] = Simulation._propertiesSimilarOwned[propertyId] + 1;
		// The new entry is the last index, read back only for the log line.
		int i = Simulation._owned1.Count - 1;
		Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("@@ propId=", Simulation._owned1[i]), "  buyPrice="), Simulation._owned2[i]), " portId="), Simulation._owned3[i]), " propFile="), Simulation._owned6[i]), "  similar="), Simulation._propertiesSimilarOwned[propertyId]));
	}

	/// <summary>
	/// The argument is a position in the ownership lists, not a property id. The id is read before
	/// the removal so the same-id counter can be decremented.
	/// </summary>
	public virtual void removeFromProperties(int propertyId)
	{
		int id = Simulation._owned1[propertyId];
		// All five lists must lose the same index, or every later entry would pair with the wrong
		// price, town or file.
		Simulation._owned1.RemoveAt(propertyId);
		Simulation._owned2.RemoveAt(propertyId);
		Simulation._owned3.RemoveAt(propertyId);
		Simulation._owned5.RemoveAt(propertyId);
		Simulation._owned6.RemoveAt(propertyId);
		// The counter is only decremented while positive, so it never goes below zero.
		if (Simulation._propertiesSimilarOwned[id] > 0) Simulation._propertiesSimilarOwned[id] = Simulation._propertiesSimilarOwned[id] - 1;
		Simulation._ownedProperties = Simulation._owned1.Count.ToString();
		for (int i = 0; i < Simulation._owned1.Count; i++)
		{
			Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("@@ ", Simulation._owned1[i]), "  "), Simulation._owned2[i]), "  "), Simulation._owned3[i]), "  "), Simulation._owned5[i]), "  "), Simulation._owned6[i]), "  "), Simulation._propertiesSimilarOwned[Simulation._owned1[i]]), "  "), Simulation._ownedProperties));
		}
	}

	/// <summary>
	/// Returns the new damage value without storing it. The result stays in -547..0, so adding 10
	/// to -540 gives -530, and adding 10 to -5 gives 0.
	/// </summary>
	public virtual int playerDamage(int points)
	{
		int damage = Simulation._player_damage + points;
		damage = Mathf.Clamp(damage, -547, 0);
		return damage;
	}

	/// <summary>
	/// Saves the old reputation in slot 9 of the captains' ranking array before changing it.
	/// allSkippersReputation only snapshots slots 0..8, so slot 9 holds the player's previous
	/// value.
	/// </summary>
	public virtual System.Collections.IEnumerator playerReputation(int points)
	{
		Simulation._old_captains[9] = Simulation._player_reputation;
		int player_reputation = Simulation._player_reputation + points;
		Simulation._player_reputation = Mathf.Clamp(player_reputation, 1, 547);
		// Blinks the HUD reputation twice at 0.2 second intervals, then waits 1.5 seconds before
		// the ranking coroutine shows the new rank.
		HUD_top._repOn = true;
		yield return new WaitForSeconds(0.2f);
		HUD_top._repOn = false;
		yield return new WaitForSeconds(0.2f);
		HUD_top._repOn = true;
		yield return new WaitForSeconds(0.2f);
		HUD_top._repOn = false;
		yield return new WaitForSeconds(1.5f);
		Simulation.Ranking_inst.StartCoroutine_Auto(Simulation.Ranking_inst.showMyRank());
	}

	public virtual int playerReputationPercent(int points)
	{
		// Integer division happens before Round, so the fraction is dropped. 30 points at
		// reputation 40 gives 3000/40 = 75. The result is then forced into 1..100.
		int percent = (int)Mathf.Round((float)(Mathf.Abs(points) * 100 / Simulation._player_reputation));
		if (percent == 0)	percent = 1;
		if (percent > 100)	percent = 100;
		return percent;
	}

	/// <summary>
	/// Records the old value from _captainsRep[id], not from rep, and returns the clamped sum
	/// without storing it. The caller must write the result back.
	/// </summary>
	public virtual int skipperReputation(int id, int rep, int points)
	{
		Simulation._old_captains[id] = Simulation._captainsRep[id];
		int skipper_reputation = rep + points;
		return Mathf.Clamp(skipper_reputation, 1, 547);
	}

	public virtual void allSkippersReputation(int pointsFrom, int pointsTo)
	{
		// Snapshots all nine skipper reputations for ranking comparisons before any of them
		// change.
		for (int j = 0; j < 9; j++)
		{
			Simulation._old_captains[j] = Simulation._captainsRep[j];
		}
		for (int i = 0; i < Simulation._portsCaptainsProperties.Count; i++)
		{
			// The y component of each port-captain entry is a captain index into _captainsRep. A
			// captain that appears in several entries gets several random changes.
			float value = Simulation._portsCaptainsProperties[i].y;
			// The integer Random.Range excludes pointsTo, so each change falls in
			// pointsFrom..pointsTo-1 before the 1..547 clamp.
			Simulation._captainsRep[(int)value] = Simulation._captainsRep[(int)value] + UnityEngine.Random.Range(pointsFrom, pointsTo);
			Simulation._captainsRep[(int)value] = Mathf.Clamp(Simulation._captainsRep[(int)value], 1, 547);
		}
	}

	/// <summary>
	/// The stat is stored as "completed/total". The total always rises by one, and the completed
	/// count rises only on success, so "3/5" becomes "4/6" on success and "3/6" on failure. The
	/// string must contain "/" with integers on both sides, or int.Parse throws.
	/// </summary>
	public virtual void updateCompletedMissions(bool success)
	{
		// j is the number of characters after the slash, used as the substring length for the
		// total.
		int j = Simulation._player_missions_completed.Length - (Simulation._player_missions_completed.IndexOf("/") + 1);
		int i = Simulation._player_missions_completed.IndexOf("/");
		int total = int.Parse(Simulation._player_missions_completed.Substring(Simulation._player_missions_completed.IndexOf("/") + 1, j)) + 1;
		if (success)
		{
			int totalCompleted = int.Parse(Simulation._player_missions_completed.Substring(0, i)) + 1;
			Simulation._player_missions_completed = RuntimeServices.op_Addition(RuntimeServices.op_Addition(totalCompleted.ToString(), "/"), total.ToString());
		}
		else
		{
			int totalCompleted = int.Parse(Simulation._player_missions_completed.Substring(0, i));
			Simulation._player_missions_completed = RuntimeServices.op_Addition(RuntimeServices.op_Addition(totalCompleted, "/"), total.ToString());
		}
	}

	/// <summary>
	/// Same "completed/total" update as updateCompletedMissions, applied to the journeys stat.
	/// </summary>
	public virtual void updateCompletedJourneys(bool success)
	{
		int j = Simulation._player_journeys_completed.Length - (Simulation._player_journeys_completed.IndexOf("/") + 1);
		int i = Simulation._player_journeys_completed.IndexOf("/");
		int total = int.Parse(Simulation._player_journeys_completed.Substring(Simulation._player_journeys_completed.IndexOf("/") + 1, j)) + 1;
		if (success)
		{
			int totalCompleted = int.Parse(Simulation._player_journeys_completed.Substring(0, i)) + 1;
			Simulation._player_journeys_completed = RuntimeServices.op_Addition(RuntimeServices.op_Addition(totalCompleted.ToString(), "/"), total.ToString());
		}
		else
		{
			int totalCompleted = int.Parse(Simulation._player_journeys_completed.Substring(0, i));
			Simulation._player_journeys_completed = RuntimeServices.op_Addition(RuntimeServices.op_Addition(totalCompleted, "/"), total.ToString());
		}
	}

	/// <summary>
	/// Mission ids 0..3 each map to one scene object. Any other id, including -1, activates
	/// nothing.
	/// </summary>
	public virtual void enableMissionObject()
	{
		if (Simulation._missionId == 0)
		{
			Simulation._mission0.active = true;
			return;
		}
		if (Simulation._missionId == 1)
		{
			Simulation._mission1.active = true;
			return;
		}
		if (Simulation._missionId == 2)
		{
			Simulation._mission2.active = true;
			return;
		}
		if (Simulation._missionId == 3)
		{
			Simulation._mission3.active = true;
			return;
		}
	}

	/// <summary>
	/// Turns off the mode flag and object that match the current mission. Then, for any id, it
	/// resets the mission id to -1 here and on every MissionController in the scene, so no
	/// controller keeps acting on the finished mission.
	/// </summary>
	public virtual void disableMissionObject()
	{
		if (Simulation._missionId == 0)
		{
			Simulation._mode_photo = false;
			Simulation._mission0.active = false;
		}
		else if (Simulation._missionId == 1)
		{
			Simulation._mode_cruise = false;
			Simulation._mission1.active = false;
		}
		else if (Simulation._missionId == 2)
		{
			Simulation._mode_rescue = false;
			Simulation._mission2.active = false;
		}
		else if (Simulation._missionId == 3)
		{
			Simulation._mode_storm = false;
			Simulation._mission3.active = false;
		}
		Simulation._missionId = -1;
		MissionController[] missionControllers = (MissionController[])UnityEngine.Object.FindObjectsOfType(typeof(MissionController));
		for (int j = 0; j < missionControllers.Length; j++)
		{
			missionControllers[j].mission_id = -1;
		}
	}

	/// <summary>
	/// Plays the clip from a temporary object at the given position and schedules its destruction
	/// after the clip's length. The returned source is only usable until then.
	/// </summary>
	public virtual AudioSource PlayAudioClip(AudioClip clip, Vector3 position, float volume)
	{
		GameObject go = new GameObject("One shot audio");
		go.transform.position = position;
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume;
		source.Play();
		UnityEngine.Object.Destroy(go, clip.length);
		return source;
	}

	/// <summary>
	/// Prepares for a jump to another place: spawners are re-enabled, the sensor for the current
	/// port is told the boat left (only the first match), and fish and birds are cleared.
	/// </summary>
	public virtual void teleportingTasks()
	{
		Simulation._disableSpawners = false;
		PortSensor[] ports = (PortSensor[])UnityEngine.Object.FindObjectsOfType(typeof(PortSensor));
		for (int j = 0; j < ports.Length; j++)
		{
			if (ports[j].portNo == Simulation._current_port)
			{
				ports[j].exitPort();
				break;
			}
		}
		RandomFish.removeFishes();
		Seagulls.removeBirds();
	}

	/// <summary>
	/// Shows a help message at most once per save. The letter is appended to the tutorial-level
	/// string after showing, and the IndexOf check skips any letter already present. Nothing is
	/// shown in tutorial mode.
	/// </summary>
	public virtual void Message_Help(string letter, string thisMessage)
	{
		if (!Simulation._tutorial_mode && Simulation._player_tutorial_level.IndexOf(letter) == -1)
		{
			Simulation._b_info = 1;
			// While mission 0 is active the current-message slot is left untouched, but the
			// message is still queued.
			if (!Simulation._mission0.active)
			{
				Simulation._currentMessage = thisMessage;
			}
			Simulation.Messages_inst.AddMessage(thisMessage);
			Simulation._player_tutorial_level = RuntimeServices.op_Addition(Simulation._player_tutorial_level, letter);
		}
	}

	/// <summary>
	/// Tutorial mode shows the tutorial text on every call and records no letter. Outside tutorial
	/// mode it behaves like Message_Help.
	/// </summary>
	public virtual void Message_Help_Or_Tutorial(string letter, string helpMessage, string tutMessage)
	{
		if (Simulation._tutorial_mode)
		{
			Simulation._b_info = 1;
			if (!Simulation._mission0.active)
			{
				Simulation._currentMessage = tutMessage;
			}
			Simulation.Messages_inst.AddMessage(tutMessage);
		}
		else if (Simulation._player_tutorial_level.IndexOf(letter) == -1)
		{
			Simulation._b_info = 1;
			if (!Simulation._mission0.active)
			{
				Simulation._currentMessage = helpMessage;
			}
			Simulation.Messages_inst.AddMessage(helpMessage);
			Simulation._player_tutorial_level = RuntimeServices.op_Addition(Simulation._player_tutorial_level, letter);
		}
	}

	/// <summary>
	/// The tutorial-mode check happens before the wait, so the message still appears if the mode
	/// ends during the wait.
	/// </summary>
	public virtual System.Collections.IEnumerator Message_Tutorial(string tutMessage, float wait)
	{
		if (Simulation._tutorial_mode)
		{
			yield return new WaitForSeconds(wait);
			Simulation._b_info = 1;
			if (!Simulation._mission0.active)
			{
				Simulation._currentMessage = tutMessage;
			}
			Simulation.Messages_inst.AddMessage(tutMessage);
		}
	}

	/// <summary>
	/// Shows the message with no tutorial or once-only check.
	/// </summary>
	public virtual void Message_Help_Always(string thisMessage)
	{
		Simulation._b_info = 1;
		if (!Simulation._mission0.active)
		{
			Simulation._currentMessage = thisMessage;
		}
		Simulation.Messages_inst.AddMessage(thisMessage);
	}

	/// <summary>
	/// Chooses the controls by priority. Docking wins over port or diving, which turn everything
	/// off, and a sailboat gets the winch while other boats get the throttle.
	/// </summary>
	public virtual void setControls()
	{
		if (Simulation._mode_docking)
		{
			setDockingMode();
		}
		else if (Simulation._mode_port || Simulation._mode_dive)
		{
			setControlAllOff();
		}
		else if (Simulation._boat_type == Simulation.BoatType.SAILBOAT)
		{
			setSailingMode();
		}
		else
		{
			setSteeringMode();
		}
	}

	public virtual void setSailingMode()
	{
		// Each mode method checks the current active state first, so repeated calls from
		// setControls do nothing when the controls already match.
		if (!Simulation._winch.active)
		{
			Simulation._winch.active = true;
			Simulation._winchBase.active = true;
			Simulation._winch.GetComponent<WinchHandler>().enabled = true;
		}
		if (Simulation._throttle.active)
		{
			Simulation._throttle.SetActiveRecursively(false);
		}
	}

	public virtual void setDockingMode()
	{
		if (Simulation._winch.active)
		{
			Simulation._winch.active = false;
			Simulation._winchBase.active = false;
			Simulation._winch.GetComponent<WinchHandler>().enabled = false;
		}
		if (!Simulation._throttle.active)
		{
			// The throttle is moved back to its fixed local position every time it is shown.
			Simulation._throttle.transform.localPosition = new Vector3(-1.3f, -0.53f, 1.75f);
			Simulation._throttle.SetActiveRecursively(true);
		}
	}

	public virtual void setSteeringMode()
	{
		if (!Simulation._throttle.active)
		{
			Simulation._throttle.transform.localPosition = new Vector3(-1.3f, -0.53f, 1.75f);
			Simulation._throttle.SetActiveRecursively(true);
		}
		if (Simulation._winch.active)
		{
			Simulation._winch.active = false;
			Simulation._winchBase.active = false;
			Simulation._winch.GetComponent<WinchHandler>().enabled = false;
		}
	}

	public virtual void setControlAllOff()
	{
		if (Simulation._winch.active)
		{
			Simulation._winch.active = false;
			Simulation._winchBase.active = false;
			Simulation._winch.GetComponent<WinchHandler>().enabled = false;
		}
		if (Simulation._throttle.active)
		{
			Simulation._throttle.SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// Sets the boat animation code to 10 before calling adjust_sails and turns off Navigate. After
	/// one frame it switches the audio from sails to motor.
	/// </summary>
	public virtual System.Collections.IEnumerator bringSailsDown()
	{
		Navigate._boat_animation = 10;
		Simulation._boat.GetComponent<Sailboat>().adjust_sails();
		Simulation._boat.GetComponent<Navigate>().enabled = false;
		yield return null;
		Simulation._boat.transform.Find("Audio - InIrons").audio.Stop();
		Simulation._boat.transform.Find("Audio - Sails").audio.Stop();
		Simulation._boat.transform.Find("Audio - Motor").audio.Play();
	}

	/// <summary>
	/// The reverse of bringSailsDown: animation code 11, Navigate back on, and after one frame
	/// sails audio on, motor off, and an always-shown help message.
	/// </summary>
	public virtual System.Collections.IEnumerator bringSailsUp()
	{
		Navigate._boat_animation = 11;
		Simulation._boat.GetComponent<Sailboat>().adjust_sails();
		Simulation._boat.GetComponent<Navigate>().enabled = true;
		yield return null;
		Simulation._boat.transform.Find("Audio - Sails").audio.Play();
		Simulation._boat.transform.Find("Audio - Motor").audio.Stop();
		Simulation.Functions_inst.Message_Help_Always(StartGame.str_tutorial_AlwaysH);
	}

	/// <summary>
	/// Clears every reference to the passenger. The spawn id goes back to -1, the value GetPrefs
	/// uses when nothing is saved.
	/// </summary>
	public virtual void destroyPassenger()
	{
		UnityEngine.Object.Destroy(Simulation._tourist);
		Simulation._tourist = null;
		Simulation._touristPrefab = string.Empty;
		Simulation._touristSpawnId = -1;
		Simulation._selectedPassenger = null;
	}

	/// <summary>
	/// Depth-first, so every descendant of obj ends up on the new layer.
	/// </summary>
	public virtual void SetLayerRecursively(GameObject obj, int newLayer)
	{
		obj.layer = newLayer;
		foreach (Transform child in obj.transform)
		{
			SetLayerRecursively(child.gameObject, newLayer);
		}
	}

	public virtual System.Collections.IEnumerator loadArea(string areaName)
	{
		// The URL is the platform base from GetBaseUrl, then the name, then ".assetbundle".
		string url = RuntimeServices.op_Addition(RuntimeServices.op_Addition(GetBaseUrl(), areaName), ".assetbundle");
		WWW download = new WWW(url);
		// Yielding the WWW suspends the coroutine until the download finishes or fails.
		yield return download;
		if (download.error != null)
		{
			Debug.LogError(download.error);
			download.Dispose();
			download = null;
		}
		else
		{
			// The bundle is taken before Dispose, then the download object is released.
			AssetBundle area_bundle = download.assetBundle;
			download.Dispose();
			download = null;
			GameObject go;
			if (area_bundle != null)
			{
				go = area_bundle.mainAsset as GameObject;
				if (go != null)
				{
					// The main asset is spawned at the world origin with no rotation.
					UnityEngine.Object.Instantiate(go, Vector3.zero, Quaternion.identity);
				}
				else
				{
					Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Couldnt load ", areaName), ".assetbundle"));
					yield break;
				}
			}
			else
			{
				Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Couldnt load ", areaName), " resource"));
				area_bundle = null;
				yield break;
			}
			// Four named bundles are kept on Simulation after spawning so other code can load from
			// them later. Any other name is only instantiated.
			if (areaName == "MISSIONAREAS")
			{
				Simulation._missionAreas = area_bundle;
				yield break;
			}
			if (areaName == "PIRATEAREAS")
			{
				Simulation._pirateAreas = area_bundle;
				yield break;
			}
			if (areaName == "SERVICEAREAS")
			{
				Simulation._serviceAreas = area_bundle;
				yield break;
			}
			if (areaName == "NPCAREAS")
			{
				Simulation._npcAreas = area_bundle;
				yield break;
			}
		}
	}

	/// <summary>
	/// Returns true when any blocking state holds, so false means the player is sailing with no
	/// mission, pirate, diving, preview, storm, treasure, tutorial, docking, boat-buying or port
	/// mode, no radar or anchor panel, a camera index of 3 or less, and damage below 0.
	/// </summary>
	public virtual bool notAllow()
	{
		bool not_allow = false;
		if (Simulation._cameraIndex > 3)	not_allow = true;
		if (Simulation._b_radar != 0)		not_allow = true;
		if (Simulation._b_anchor != 0)		not_allow = true;
		if (Simulation._missionId != -1)	not_allow = true;
		if (Simulation._mode_pirate)		not_allow = true;
		if (Simulation._mode_dive)			not_allow = true;
		if (Simulation._mode_preview)		not_allow = true;
		if (Simulation._mode_storm)			not_allow = true;
		if (Simulation._mode_treasure)		not_allow = true;
		if (Simulation._player_damage >= 0)	not_allow = true;
		if (Simulation._tutorial_mode)		not_allow = true;
		if (Simulation._mode_docking)		not_allow = true;
		if (Simulation._mode_buyBoat)		not_allow = true;
		if (Simulation._mode_port)			not_allow = true;
		if (!Simulation._mode_sailing)		not_allow = true;
		return not_allow;
	}

	public virtual void SavePrefs()
	{
		// Writes one key per value. Lists are flattened to arrays through PlayerPrefsX, so
		// GetPrefs and any loader must use the same key strings.
		Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("@@", Time.time), " Started saving PREFS"));
		PlayerPrefs.SetInt("Time Of Day", TimeOfDay._TimeOfDay_Hour);
		PlayerPrefs.SetInt("Weather", TimeOfDay._weather);
		int[] angles = new int[TimeOfDay._weatherForecastAngle.Count];
		int[] speeds = new int[TimeOfDay._weatherForecastSpeed.Count];
		int i = 0;
		// The loop walks the angle list and fills the speed array at the same index, so it expects
		// both forecast lists to have the same length.
		for (; i < TimeOfDay._weatherForecastAngle.Count; i++)
		{
			angles[i] = TimeOfDay._weatherForecastAngle[i];
			speeds[i] = TimeOfDay._weatherForecastSpeed[i];
		}
		PlayerPrefsX.SetIntArray("Weather angle", angles);
		PlayerPrefsX.SetIntArray("Weather speed", speeds);
		PlayerPrefs.SetString("Player Level", Simulation._player_tutorial_level);
		PlayerPrefs.SetFloat("PlayTime", Simulation._play_time);
		PlayerPrefs.SetInt("Camera No", Simulation._cameraIndex);
		PlayerPrefs.SetInt("Day No", Simulation._dayNum);
		PlayerPrefs.SetString("Player Boat", Simulation._player_boat);
		PlayerPrefs.SetInt("Boat Type", Simulation._boat_type);
		PlayerPrefs.SetInt("Port current", Simulation._current_port);
		PlayerPrefs.SetInt("Port Destination", Simulation._destination_port);
		PlayerPrefs.SetString("Player Money", Simulation._player_money);
		PlayerPrefs.SetInt("Player Rep", Simulation._player_reputation);
		PlayerPrefs.SetInt("Player Damage", Simulation._player_damage);
		PlayerPrefs.SetInt("Player Remaining Time", Simulation._player_time_remaining);
		PlayerPrefsX.SetVector3("PlayerPosition", Simulation._boat.transform.position);
		PlayerPrefsX.SetVector3("PlayerRotation", Simulation._boat.transform.eulerAngles);
		PlayerPrefs.SetString("Complete Missions", Simulation._player_missions_completed);
		PlayerPrefs.SetString("Complete Journeys", Simulation._player_journeys_completed);
		PlayerPrefs.SetInt("Treasure ind", Simulation._treasureStoriesIndex);
		PlayerPrefs.SetInt("Diving Gear", Simulation._divingGear);
		PlayerPrefs.SetInt("Liferings", Simulation._liferings);
		PlayerPrefs.SetInt("CameraFilm", Simulation._cameraFilm);
		PlayerPrefs.SetInt("Throttle Mode", Simulation._throttle_mode);
		PlayerPrefs.SetString("Tourist", Simulation._touristPrefab);
		PlayerPrefs.SetInt("TouristSpawn", Simulation._touristSpawnId);
		PlayerPrefs.SetInt("Captain Advices", Simulation._captainAdvices);
		PlayerPrefs.SetInt("mission items", Simulation._missionItems);
		PlayerPrefs.SetInt("mission cost", Simulation._missionTaskCost);
		PlayerPrefs.SetInt("journey earnings", Simulation._bid_earnings);
		PlayerPrefs.SetInt("treasure times", Simulation._treasureTimes);
		// The same treasure-story index is also written under "Treasure ind". GetPrefs reads both
		// keys into the same field, and the later read wins.
		PlayerPrefs.SetInt("treasure stories", Simulation._treasureStoriesIndex);
		PlayerPrefsX.SetIntArray("Captains Properties", Simulation._captainsProps);
		int[] ports = new int[Simulation._portsCaptainsProperties.Count];
		int[] captains = new int[Simulation._portsCaptainsProperties.Count];
		int[] ids = new int[Simulation._portsCaptainsProperties.Count];
		i = 0;
		// Each Vector3 entry is split into three int arrays for port (x), captain (y) and id (z),
		// truncating the floats.
		for (; i < Simulation._portsCaptainsProperties.Count; i++)
		{
			ports[i] = (int)Simulation._portsCaptainsProperties[i].x;
			captains[i] = (int)Simulation._portsCaptainsProperties[i].y;
			ids[i] = (int)Simulation._portsCaptainsProperties[i].z;
		}
		PlayerPrefsX.SetIntArray("Captains-Ports", ports);
		PlayerPrefsX.SetIntArray("Captains-Captains", captains);
		PlayerPrefsX.SetIntArray("Captains-ids", ids);
		PlayerPrefsX.SetIntArray("Captains Reputation", Simulation._captainsRep);
		PlayerPrefsX.SetIntArray("Captains Ranking", Simulation._old_captains);
		PlayerPrefsX.SetIntArray("Towns Reputation", Simulation._portsReputation);
		PlayerPrefsX.SetIntArray("Properties Similar", Simulation._propertiesSimilarOwned);
		PlayerPrefsX.SetIntArray("Own Property IDs", Simulation._owned1.ToArray());
		PlayerPrefsX.SetIntArray("Own Property Buy Price", Simulation._owned2.ToArray());
		PlayerPrefsX.SetIntArray("Own Property Town ID", Simulation._owned3.ToArray());
		PlayerPrefsX.SetIntArray("Own Property Current Price", Simulation._owned5.ToArray());
		PlayerPrefsX.SetIntArray("Own Property Filename", Simulation._owned6.ToArray());
		PlayerPrefsX.SetStringArray("Own Boat Name", Simulation._boatOwned1.ToArray());
		PlayerPrefsX.SetIntArray("Own Boat Buy Price", Simulation._boatOwned2.ToArray());
		PlayerPrefsX.SetIntArray("Own Boat Cost", Simulation._boatOwned3.ToArray());
		PlayerPrefsX.SetStringArray("Own Boat Type", Simulation._boatOwned4.ToArray());
		Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("@@", Time.time), " Saved PREFS"));
	}

	public virtual void GetPrefs()
	{
		// Any key that is absent reads as 0, 0f or an empty string here. The checks that follow
		// replace those zeros where a new game needs another value.
		TimeOfDay._TimeOfDay_Hour = PlayerPrefs.GetInt("Time Of Day");
		TimeOfDay._weather = PlayerPrefs.GetInt("Weather");
		Simulation._play_time = PlayerPrefs.GetFloat("PlayTime");
		Simulation._cameraIndex = PlayerPrefs.GetInt("Camera No");
		Simulation._dayNum = PlayerPrefs.GetInt("Day No");
		Simulation._player_boat = PlayerPrefs.GetString("Player Boat");
		Simulation._boat_type = PlayerPrefs.GetInt("Boat Type");
		Simulation._current_port = PlayerPrefs.GetInt("Port current");
		Simulation._destination_port = PlayerPrefs.GetInt("Port Destination");
		Simulation._player_money = PlayerPrefs.GetString("Player Money");
		Simulation._player_reputation = PlayerPrefs.GetInt("Player Rep");
		Simulation._player_damage = PlayerPrefs.GetInt("Player Damage");
		Simulation._player_time_remaining = PlayerPrefs.GetInt("Player Remaining Time");
		Simulation._player_position = PlayerPrefsX.GetVector3("PlayerPosition");
		// The rotation was saved as Euler angles and is turned back into a quaternion.
		Simulation._player_rotation = Quaternion.Euler(PlayerPrefsX.GetVector3("PlayerRotation"));
		Simulation._player_missions_completed = PlayerPrefs.GetString("Complete Missions");
		Simulation._player_journeys_completed = PlayerPrefs.GetString("Complete Journeys");
		Simulation._treasureStoriesIndex = PlayerPrefs.GetInt("Treasure ind");
		Simulation._divingGear = PlayerPrefs.GetInt("Diving Gear");
		Simulation._liferings = PlayerPrefs.GetInt("Liferings");
		Simulation._cameraFilm = PlayerPrefs.GetInt("CameraFilm");
		Simulation._throttle_mode = PlayerPrefs.GetInt("Throttle Mode");
		Simulation._touristPrefab = PlayerPrefs.GetString("Tourist");
		Simulation._touristSpawnId = PlayerPrefs.GetInt("TouristSpawn");
		Simulation._captainAdvices = PlayerPrefs.GetInt("Captain Advices");
		Simulation._missionItems = PlayerPrefs.GetInt("mission items");
		Simulation._missionTaskCost = PlayerPrefs.GetInt("mission cost");
		Simulation._bid_earnings = PlayerPrefs.GetInt("journey earnings");
		Simulation._treasureTimes = PlayerPrefs.GetInt("treasure times");
		Simulation._treasureStoriesIndex = PlayerPrefs.GetInt("treasure stories");
		// Keys missing from the save take the values a new game starts with.
		if (!PlayerPrefs.HasKey("Camera No")) Simulation._cameraIndex = -1;
		// Each fallback is keyed on HasKey, not on the value, so a saved value of 0 is kept.
		if (!PlayerPrefs.HasKey("Day No")) Simulation._dayNum = 1;
		if (!PlayerPrefs.HasKey("Port current")) Simulation._current_port = -1;
		if (!PlayerPrefs.HasKey("Port Destination")) Simulation._destination_port = -1;
		// The money string falls back when it is empty: new games start with 4000.
		if (Simulation._player_money == null || Simulation._player_money == string.Empty) Simulation._player_money = "4000";
		if (!PlayerPrefs.HasKey("Player Rep")) Simulation._player_reputation = 40;
		if (!PlayerPrefs.HasKey("Player Damage")) Simulation._player_damage = -547;
		// -999 is the remaining-time value used when no save has one.
		if (!PlayerPrefs.HasKey("Player Remaining Time")) Simulation._player_time_remaining = -999;
		// The stat strings default to "0/0" because updateCompletedMissions and
		// updateCompletedJourneys need a "completed/total" string to parse.
		if (Simulation._player_missions_completed == null || Simulation._player_missions_completed == string.Empty) Simulation._player_missions_completed = "0/0";
		if (Simulation._player_journeys_completed == null || Simulation._player_journeys_completed == string.Empty) Simulation._player_journeys_completed = "0/0";
		// Only the "treasure stories" key is checked, because it was read last and decides the
		// index.
		if (!PlayerPrefs.HasKey("treasure stories")) Simulation._treasureStoriesIndex = -1;
		if (!PlayerPrefs.HasKey("Diving Gear")) Simulation._divingGear = 300;
		if (!PlayerPrefs.HasKey("Liferings")) Simulation._liferings = 15;
		if (!PlayerPrefs.HasKey("CameraFilm")) Simulation._cameraFilm = 18;
		if (!PlayerPrefs.HasKey("TouristSpawn")) Simulation._touristSpawnId = -1;
		if (!PlayerPrefs.HasKey("mission items")) Simulation._missionItems = 0;
		if (!PlayerPrefs.HasKey("mission cost")) Simulation._missionTaskCost = 0;
	}
}
