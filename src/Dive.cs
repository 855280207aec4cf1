/*
 * Runs the diving HUD and the air supply while the player swims. OnEnable places the swim group
 * under the boat, spawns the chosen hero model, switches cameras and starts two coroutines that
 * loop while Simulation._mode_dive is set. KeepTrack updates the bearing to the treasure and the
 * depth text, and oxygeneReserves uses up diving gear over time. OnGUI draws a rotated compass
 * background, an oxygen gauge texture picked by oxygene_ind, and the depth. When the air runs out,
 * swimming is disabled and the treasure script sends the player back to the boat.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Dive : MonoBehaviour
{
	public GUISkin hudSkin;

	public AudioClip bloop;

	public Texture diveBG;

	/// <summary>
	/// Gauge images are picked by oxygene_ind; a negative index draws no gauge at all.
	/// </summary>
	public Texture[] oxygene;

	public int oxygene_ind;

	private float angle_to_destination;

	private string swim_depth;

	private int oxygene_secs;

	private bool breathless;

	private GameObject swimGroup;

	private AudioSource breathing;

	private Matrix4x4 matrixBackup;

	private float guiRatio;

	private float pos_x;

	private float pos_y;

	private float mapWidth;

	private float map_pivot_x;

	private float map_pivot_y;

	private float ox_x;

	private float ox_y;

	private float oxWidth;

	private float ox_depth_x;

	private float ox_depth_y;

	private float ox_depth_width;

	private float ox_depth_height;

	public virtual void Start()
	{
		// The layout is given for a reference width of 3792 pixels, scaled to the screen width and
		// anchored to the bottom-right corner. At 1896 pixels wide the ratio is 0.5 and the map is
		// 235 pixels square.
		guiRatio = Screen.width / 3792f;
		pos_x = (float)Screen.width - 634f * guiRatio;
		pos_y = (float)Screen.height - 596f * guiRatio;
		mapWidth = 470f * guiRatio;
		map_pivot_x = (float)Screen.width - 401f * guiRatio;
		map_pivot_y = (float)Screen.height - 361f * guiRatio;
		ox_x = (float)Screen.width - 579f * guiRatio;
		ox_y = (float)Screen.height - 541f * guiRatio;
		oxWidth = 356f * guiRatio;
		ox_depth_x = (float)Screen.width - 460f * guiRatio;
		ox_depth_y = (float)Screen.height - 400f * guiRatio;
		ox_depth_width = 115f * guiRatio;
		ox_depth_height = 50f * guiRatio;
	}

	public virtual void OnGUI()
	{
		if (Pause._IsGamePaused)
		{
			return;
		}
		GUI.depth = -1;
		GUI.skin = hudSkin;
		if (Swim_Bounds.bounds_reached)
		{
			GUI.Label(new Rect(Screen.width * 0.5f - 250, (float)Screen.height * 0.9f, 500f, 30f), StartGame.str_BoundsReached, "fntWhiteCenter");
		}
		// The rotation applies to the whole GUI matrix, so the matrix is restored before the gauge
		// and depth are drawn upright.
		matrixBackup = GUI.matrix;
		GUIUtility.RotateAroundPivot(angle_to_destination, new Vector2(map_pivot_x, map_pivot_y));
		GUI.DrawTexture(new Rect(pos_x, pos_y, mapWidth, mapWidth), diveBG);
		GUI.matrix = matrixBackup;
		if (oxygene_ind >= 0)
		{
			GUI.DrawTexture(new Rect(ox_x, ox_y, oxWidth, oxWidth), oxygene[oxygene_ind]);
		}
		GUI.Label(new Rect(ox_depth_x, ox_depth_y, ox_depth_width, ox_depth_height), swim_depth, "fntDigitCenter20");
	}

	public virtual void OnEnable()
	{
		// Nothing is set up when there is no boat to dive from.
		if (!(Simulation._boat == null))
		{
			breathing = Simulation._swimGroup.GetComponent<AudioSource>();
			breathing.enabled = true;
			setSwimmerPosition();
			spawnPlayerRandom();
			StartCoroutine_Auto(oxygeneReserves(1f));
			StartCoroutine_Auto(KeepTrack(0.5f));
			Debug.Log("@@" + UnityEngine.Time.time + " Diving...");
			Simulation.Functions_inst.Message_Help_Always(StartGame.str_tutorial_AlwaysA);
			Simulation.Functions_inst.Message_Help("o", StartGame.str_tutorial_O);
		}
	}

	public virtual void setSwimmerPosition()
	{
		Simulation._swimGroup.transform.position = new Vector3(Simulation._boat.transform.position.x, -4f, Simulation._boat.transform.position.z - 7f);
	}

	public virtual void spawnPlayerRandom()
	{
		if (StartGame._player_hero == 1)
		{
			Simulation._swimmer = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("hero/maleHero"), Simulation._swimGroup.transform.position, Simulation._swimGroup.transform.rotation) as GameObject;
			// Breathing is pitched higher for the female hero.
			breathing.pitch = 1f;
		}
		else
		{
			Simulation._swimmer = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("hero/femaleHero"), Simulation._swimGroup.transform.position, Simulation._swimGroup.transform.rotation) as GameObject;
			breathing.pitch = 1.6f;
		}
		Simulation._swimmer.transform.parent = Simulation._swimGroup.transform;
		// On the spawned hero, the surface animation is turned off and the diving one is turned
		// on.
		Simulation._swimmer.GetComponent<HeroAnimation>().enabled = false;
		Simulation._swimmer.GetComponent<HeroDiving>().enabled = true;
		Simulation._swimGroup.GetComponent<Swim>().enabled = true;
		Simulation._camera.transform.position = new Vector3(Simulation._boat.transform.position.x, 0f, Simulation._boat.transform.position.z - 15f);
		if (!Simulation._caustics.active)
		{
			Simulation._caustics.active = true;
		}
		Simulation.activateCamera(4);
		Cameras.SelectCamera(9);
		CameraSwim.target = Simulation._swimGroup.transform;
		Simulation.Performance_inst.StartCoroutine_Auto(Simulation.Performance_inst.PerformanceTweaks());
	}

	public virtual IEnumerator KeepTrack(float waitTime)
	{
		while (Simulation._mode_dive)
		{
			yield return new WaitForSeconds(waitTime);
			// The treasure's 2D x and y are used as world x and z at the swimmer's height, so only
			// the horizontal bearing counts.
			Vector3 localTarget = Simulation._swimGroup.transform.InverseTransformPoint(Simulation._targetTreasure.x, Simulation._swimGroup.transform.position.y, Simulation._targetTreasure.y);
			// Atan2 of local x over z gives the angle from the swimmer's forward axis, converted
			// to degrees for RotateAroundPivot.
			angle_to_destination = Mathf.Atan2(localTarget.x, localTarget.z) * 57.29578f;
			// Depth is shown as a positive whole number taken from the swimmer's negative y.
			swim_depth = (-1f * Simulation._swimmer.transform.position.y).ToString("f0");
		}
	}

	public virtual IEnumerator oxygeneReserves(float waitTime)
	{
		// Each 50 of gear, or part of it, is one gauge step, so 120 gives index 2.
		oxygene_ind = Mathf.CeilToInt(Simulation._divingGear / 50f) - 1;
		oxygene_secs = 50;
		// The fewer gauge steps remain, the louder the breathing: 3.5 at one step and 1.75 at two.
		breathing.volume = 3.5f / oxygene_ind;
		breathless = false;
		while (Simulation._mode_dive)
		{
			yield return new WaitForSeconds(waitTime);
			// Each gauge step lasts 51 ticks, because the counter starts at 50 and has to drop
			// below zero.
			oxygene_secs--;
			if (oxygene_secs >= 0)
			{
				continue;
			}
			oxygene_secs = 50;
			Simulation._divingGear -= 50;
			Simulation._divingGear = Mathf.Clamp(Simulation._divingGear, 0, 600);
			// Worked case from index 2: after one step, 120 gear becomes 70 and the index 1; after
			// the next, 20 and index 0; after that the gear is clamped to 0 and the index is -1,
			// which ends the dive.
			oxygene_ind--;
			Simulation.Functions_inst.PlayAudioClip(bloop, Vector3.zero, 1f);
			if (oxygene_ind >= 1)
			{
				breathing.volume = 3.5f / oxygene_ind;
			}
			else
			{
				breathing.volume = 1f;
			}
			if (oxygene_ind < 0)
			{
				breathless = true;
				break;
			}
		}
		// If dive mode ends before the air runs out, the forced return to the boat is skipped.
		if (!breathless)
		{
			yield break;
		}
		breathing.enabled = false;
		Simulation._swimGroup.GetComponent<Swim>().enabled = false;
		Simulation.Treasure_inst.StartCoroutine_Auto(Simulation.Treasure_inst.backToBoat(2));
	}

	public virtual void Main()
	{
	}
}
