/*
 * Runs a treasure-dive mission through static state shared on Simulation. goForTreasure switches
 * the game into treasure mode, and setRandomTreasurePosition retries getPosition around the boat
 * until a point with no collider below it gets a marker. dive starts the fader, stores and moves
 * the boat, freezes it and switches to dive mode. backToBoat undoes that, putting the boat back
 * where dive stored it, then hands off by mode to a cancel, out-of-oxygen or success ending. Each
 * ending changes reputation and completed missions, starts the fader again and shows a popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Treasure : MonoBehaviour
{
	public Texture2D[] treasurePics;
	public GameObject treasureSpotPrefab;
	public AudioClip diveSound;
	public AudioClip missionSuccessMusic;
	public AudioClip missionFailMusic;
	/// <summary>
	/// Radius of the sphere swept downward in getPosition; a larger value needs a wider empty area
	/// around a candidate point.
	/// </summary>
	private float spawnRay = 16f;
	/// <summary>
	/// Set by getPosition when a spot is accepted; this ends the search loop.
	/// </summary>
	private bool found_spot;
	/// <summary>
	/// Saved by dive and restored by backToBoat, so backToBoat relies on dive having run first.
	/// </summary>
	private Vector3 current_boat_pos;
	private int current_camera;
	private int count_attempts;
	/// <summary>
	/// Upper bound of the spawn distance; reset to 600 for each search and raised by 30 after every
	/// ten failed attempts.
	/// </summary>
	private int max_range;
	/// <summary>
	/// Calls getPosition every 0.02 seconds until it accepts a spot, with no attempt limit.
	/// Example: calls 1 to 10 use a range up to 600, and after the tenth the bound becomes 630,
	/// then 660 after the twentieth.
	/// </summary>
	public virtual IEnumerator setRandomTreasurePosition()
	{
		found_spot = false;
		count_attempts = 0;
		max_range = 600;
		while (!found_spot)
		{
			getPosition();
			count_attempts++;
			if (count_attempts % 10 == 0)
			{
				max_range += 30;
			}
			yield return new WaitForSeconds(0.02f);
		}
	}

	/// <summary>
	/// Enters treasure mode with the radar flag on, clears the destination port and selected
	/// passenger, shows the seek popup and calls the anchor-off button handler.
	/// </summary>
	public virtual void goForTreasure()
	{
		Simulation._mode_treasure = true;
		Simulation._b_radar = 1;
		Simulation._destination_port = -1;
		Simulation._selectedPassenger = null;
		Simulation.PopUp_inst.StartCoroutine_Auto(Simulation.PopUp_inst.Show_Immediate(StartGame.str_treasureSeek));
		Simulation.DockingMode_inst.buttonAnchorOff();
	}

	public virtual void getPosition()
	{
		// insideUnitCircle has length 0 to 1, and integer Range excludes its top, so the
		// horizontal offset from the boat is at most max_range - 1 units.
		Vector2 v = UnityEngine.Random.insideUnitCircle * UnityEngine.Random.Range(450, max_range);
		Simulation._treasurePosition = new Vector3(v.x, 200f, v.y) + Simulation._boat.transform.position;
		RaycastHit result = default(RaycastHit);
		// Sweeps a sphere of radius spawnRay 210 units down from 200 units above the boat's
		// height; a hit on any collider rejects the candidate.
		Physics.SphereCast(Simulation._treasurePosition, spawnRay, -Vector3.up, out result, 210f);
		// result stays default when nothing is hit, so a null transform means the spot is free.
		if (result.transform == null)
		{
			found_spot = true;
			Simulation._treasurePosition.y = 0f;
			UnityEngine.Object.Instantiate(treasureSpotPrefab, Simulation._treasurePosition, Quaternion.identity);
		}
	}

	/// <summary>
	/// Maps _treasureStoriesIndex 0 to 6 to the matching treasure string; any other index gives
	/// null.
	/// </summary>
	public virtual string pickTreasureText()
	{
		return (Simulation._treasureStoriesIndex != 0)
			? (Simulation._treasureStoriesIndex != 1)
				? (Simulation._treasureStoriesIndex != 2)
					? (Simulation._treasureStoriesIndex != 3)
						? (Simulation._treasureStoriesIndex != 4)
							? (Simulation._treasureStoriesIndex != 5)
								? (Simulation._treasureStoriesIndex != 6)
									? null
									: StartGame.str_treasure6
								: StartGame.str_treasure5
							: StartGame.str_treasure4
						: StartGame.str_treasure3
					: StartGame.str_treasure2
				: StartGame.str_treasure1
			: StartGame.str_treasure0;
	}

	public virtual Texture2D pickTreasurePic()
	{
		// Indexes treasurePics directly, so the array needs an entry for every story index in use.
		return treasurePics[Simulation._treasureStoriesIndex];
	}

	/// <summary>
	/// Waits about three seconds around the fade and dive sound before switching modes, so the mode
	/// change and teleport happen only after that delay.
	/// </summary>
	public virtual IEnumerator dive()
	{
		Simulation.Functions_inst.teleportingTasks();
		Simulation.Fader_inst.StartCoroutine_Auto(Simulation.Fader_inst.FadeInSlowly());
		yield return new WaitForSeconds(1.5f);
		Simulation.Functions_inst.PlayAudioClip(diveSound, Simulation._camera.transform.position, 1f);
		yield return new WaitForSeconds(1.5f);
		Simulation._mode_sailing = false;
		Simulation._mode_docking = false;
		Simulation._mode_port = false;
		Simulation._mode_dive = true;
		// The marker is found by tag; destroyMe also resets _treasurePosition to zero.
		GameObject spot = GameObject.FindWithTag("TreasureSpot");
		if (spot != null)
		{
			spot.GetComponent<TreasureZone>().destroyMe();
		}
		Simulation._radar.active = false;
		Simulation._boat.GetComponent<MoveBoat>().enabled = false;
		Simulation._boat.rigidbody.isKinematic = true;
		Simulation._boat.collider.isTrigger = true;
		// Must be stored before the teleport below, since backToBoat restores exactly this
		// position.
		current_boat_pos = Simulation._boat.transform.position;
		// Integer Range excludes the top, so the boat lands at x 5100 to 5899 and z 100 to 899.
		Simulation._boat.transform.position = new Vector3(UnityEngine.Random.Range(5100, 5900), 0f, UnityEngine.Random.Range(100, 900));
		Simulation._current_speed = 0;
		Simulation._target_speed = 0;
		ThrottleHandler.steerIndicator = 0;
		Simulation._wakeObject.SetActiveRecursively(false);
		Simulation.Functions_inst.setControls();
		Simulation._b_dive = 2;
		Simulation._b_anchor = 0;
		Simulation._b_radar = 0;
		yield return new WaitForSeconds(0.2f);
		// Checks once per frame until no zones are loading, so the dive object is enabled only
		// after loading ends.
		while (Simulation._zonesLoading != 0)
		{
			yield return null;
		}
		Simulation.Fader_inst.StartCoroutine_Auto(Simulation.Fader_inst.FadeOutStart());
		Simulation._dive.active = true;
	}

	/// <summary>
	/// mode picks the ending: 1 cancel, 2 out of oxygen, 3 success; any other value restores the
	/// boat and scene but starts no ending.
	/// </summary>
	public virtual IEnumerator backToBoat(int mode)
	{
		Simulation.Fader_inst.StartCoroutine_Auto(Simulation.Fader_inst.FadeInSlowly());
		yield return new WaitForSeconds(1.5f);
		Simulation._boat.transform.position = current_boat_pos;
		Simulation.activateCamera(StartGame._game_style);
		Cameras.SelectCamera(3);
		Simulation._mode_treasure = false;
		Simulation._b_dive = 0;
		Simulation._b_radar = 0;
		Simulation._boat.GetComponent<MoveBoat>().enabled = true;
		Simulation._boat.rigidbody.isKinematic = false;
		Simulation._boat.collider.isTrigger = false;
		// Ocean rendering flags and dirtiness are set to these values on every return.
		Ocean.renderReflection = true;
		Ocean.renderRefraction = true;
		Ocean.renderUnderwaterRefraction = true;
		Ocean.renderUnderwater = true;
		Ocean.renderWaterDepth = true;
		Ocean.waterDirtyness = 0.02f;
		Simulation._swimGroup.GetComponent<Swim>().enabled = false;
		UnityEngine.Object.Destroy(Simulation._swimmer);
		Simulation._swimmer = null;
		Simulation._caustics.active = false;
		Simulation._dive.active = false;
		Simulation._mode_dive = false;
		Simulation._mode_sailing = true;
		Simulation.Functions_inst.setControls();
		int j = 0;
		// Scans every GameObject and destroys those whose names start with Water4Example; the null
		// check skips empty entries.
		GameObject[] objects = (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject));
		int count = objects.Length;
		while (j < count)
		{
			if (objects[j] != null && objects[j].name.StartsWith("Water4Example"))
			{
				UnityEngine.Object.Destroy(objects[j]);
			}
			j++;
		}
		if (mode == 1)
		{
			StartCoroutine_Auto(backToBoatCancel());
		}
		else if (mode == 2)
		{
			StartCoroutine_Auto(backToBoatNoOxygen());
		}
		else if (mode == 3)
		{
			StartCoroutine_Auto(backToBoatSuccess());
		}
	}

	public virtual IEnumerator backToBoatCancel()
	{
		// Integer Range excludes the top, so rep is -20 to -10 and the popup shows the loss as a
		// positive number.
		int rep = UnityEngine.Random.Range(-20, -9);
		Simulation.Functions_inst.StartCoroutine_Auto(Simulation.Functions_inst.playerReputation(rep));
		Simulation.Functions_inst.updateCompletedMissions(false);
		Simulation._mode_treasure = false;
		yield return new WaitForSeconds(0.5f);
		Simulation.Fader_inst.StartCoroutine_Auto(Simulation.Fader_inst.FadeOutStart());
		yield return new WaitForSeconds(1f);
		Simulation.PopUp_inst.StartCoroutine_Auto(Simulation.PopUp_inst.Show_Immediate(string.Format(StartGame.str_diveAborted, -rep)));
	}

	public virtual IEnumerator backToBoatNoOxygen()
	{
		// rep falls between -15 and -6, shown as a positive loss.
		int rep = UnityEngine.Random.Range(-15, -5);
		Simulation.Functions_inst.StartCoroutine_Auto(Simulation.Functions_inst.playerReputation(rep));
		Simulation.Functions_inst.updateCompletedMissions(false);
		Simulation._mode_treasure = false;
		Simulation.Functions_inst.PlayAudioClip(missionFailMusic, Vector3.zero, 0.3f);
		yield return new WaitForSeconds(0.5f);
		Simulation.Fader_inst.StartCoroutine_Auto(Simulation.Fader_inst.FadeOutStart());
		yield return new WaitForSeconds(1f);
		Simulation.PopUp_inst.StartCoroutine_Auto(Simulation.PopUp_inst.Show_Immediate(string.Format(StartGame.str_outofoxygene, -rep)));
	}

	public virtual IEnumerator backToBoatSuccess()
	{
		// rep falls between 8 and 17.
		int rep = UnityEngine.Random.Range(8, 18);
		Simulation.Functions_inst.StartCoroutine_Auto(Simulation.Functions_inst.playerReputation(rep));
		Simulation.Functions_inst.updateCompletedMissions(true);
		Simulation._mode_treasure = false;
		Simulation.Functions_inst.PlayAudioClip(missionSuccessMusic, Vector3.zero, 0.3f);
		// _player_money is held as a string; int.Parse throws if it is not a plain integer.
		int money = int.Parse(Simulation._player_money) + Simulation._treasureMoney;
		Simulation.Functions_inst.StartCoroutine_Auto(Simulation.Functions_inst.setMoney(money));
		yield return new WaitForSeconds(0.5f);
		Simulation.Fader_inst.StartCoroutine_Auto(Simulation.Fader_inst.FadeOutStart());
		yield return new WaitForSeconds(1f);
		Simulation.PopUp_inst.StartCoroutine_Auto(Simulation.PopUp_inst.Show_Immediate(string.Format(StartGame.str_diveSuccess, Simulation._treasureMoney + StartGame.moneySymbol, rep)));
	}
}
