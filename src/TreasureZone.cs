/*
 * A treasure spot whose trigger sets the dive flag to 1 while the boat is inside and to 0 once it
 * leaves. Each frame its label bobs and the spot turns toward the camera. When _player_damage is
 * zero or more, Update cancels treasure mode and destroys the spot, while dive removes it through
 * destroyMe.
 */
using System;
using UnityEngine;

[Serializable]
public class TreasureZone : MonoBehaviour
{
	public int start_y = 20;
	public float distance_units = 2f;
	private Transform tr;
	public virtual void OnEnable()
	{
		// Requires a child named TreasureLabel, which Update moves every frame.
		tr = transform.Find("TreasureLabel").transform;
	}

	public virtual void OnTriggerEnter(Collider hit)
	{
		if (hit.gameObject.tag == "Boat")
		{
			Simulation._b_dive = 1;
			Simulation._ding_snd.GetComponent<AudioSource>().Play();
			Simulation.Functions_inst.Message_Help("n", StartGame.str_tutorial_N);
		}
	}

	public virtual void OnTriggerExit(Collider hit)
	{
		if (hit.gameObject.tag == "Boat")
		{
			Simulation._b_dive = 0;
		}
	}

	public virtual void Update()
	{
		// PingPong(Time.time * 2, 2) swings between 0 and 2, so with start_y 20 the label moves
		// between heights 20 and 22.
		float labelHeight = (float)start_y + Mathf.PingPong(Time.time * 2f, distance_units);
		Vector3 position = tr.position;
		position.y = labelHeight;
		tr.position = position;
		// After LookAt, pitch and roll are zeroed so the spot turns only around the vertical axis.
		transform.LookAt(Simulation._camera.transform, Vector3.up);
		Vector3 eulerAngles = transform.eulerAngles;
		eulerAngles.x = 0f;
		transform.eulerAngles = eulerAngles;
		Vector3 eulerAngles2 = transform.eulerAngles;
		eulerAngles2.z = 0f;
		transform.eulerAngles = eulerAngles2;
		if (Simulation._player_damage >= 0)
		{
			cancelTreasure();
		}
	}

	public virtual void destroyMe()
	{
		Simulation._treasurePosition = Vector3.zero;
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void cancelTreasure()
	{
		Simulation._b_radar = 0;
		Simulation._b_dive = 0;
		Simulation._radar.active = false;
		Simulation._mode_treasure = false;
		Simulation.HUDTop_inst.closeHUD(2, 2, 2, 2, 2, 2, 2, 2, 2);
		Simulation._treasurePosition = Vector3.zero;
		UnityEngine.Object.Destroy(gameObject);
	}
}
