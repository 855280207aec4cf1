/*
 * Runs a pirate encounter from trigger events. When an object tagged Boat enters this trigger away
 * from the cruise ship, a one-in-three roll turns on Simulation._mode_pirate, loads the pirate
 * area, shows a warning and plays chase music. Leaving the trigger during the chase ends it as a
 * success and starts a 30 second cooldown; checkDamage, polling every half second, ends it as a
 * failure instead. Both endings remove particle effects whose names contain particle11 and destroy
 * the spawned area, and the success path fades the chase music out.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;

[Serializable]
public class PirateController : MonoBehaviour
{
	private BoatValues boatValues;

	private SteeringAgentComponent steerAgent;

	public string PirateAreaPrefab;

	public float maxAllowedDistance;

	public bool dontRun;

	private GameObject pirateArea;

	public AudioClip missionFailedMusic;

	private AudioSource chase_music;

	/// <summary>
	/// Whole-second Time.time of the last escape, or -1 before any; OnTriggerEnter reads it as a 30
	/// second cooldown.
	/// </summary>
	private int timeToRespawn;

	public PirateController()
	{
		maxAllowedDistance = 200f;
	}

	public virtual void Start()
	{
		chase_music = Simulation._chase_music.GetComponent<AudioSource>();
		timeToRespawn = -1;
	}

	public virtual IEnumerator checkDamage(float waitTime)
	{
		// The loop ends quietly once the pirate mode is cleared, as OnTriggerExit does on an
		// escape.
		while (Simulation._mode_pirate)
		{
			yield return new WaitForSeconds(waitTime);
if (Simulation._player_damage >= 0)
			{
				StartCoroutine(endPirateFailure());
				yield break;
			}
		}
	}

	public virtual void OnTriggerEnter(Collider  hit)
	{
		if (!dontRun)
		{
			if (Simulation._mode_treasure)
			{
				return;
			}
			// Example: an escape at 100.7 s stores 100, so entries before 130 s are ignored.
			if (timeToRespawn != -1 && !(Time.time - (float)timeToRespawn >= 30f))
			{
				return;
			}
			// A squared distance of 600 means the cruise ship must be at least about 24.5 units
			// away.
			if (hit.gameObject.tag == "Boat" && (Simulation._cruiseShip.transform.position - transform.position).sqrMagnitude >= 600f)
			{
				// Range with int bounds excludes 3, so only a roll of 0 out of 0, 1 and 2 starts
				// the chase.
				int num = UnityEngine.Random.Range(0, 3);
				if (num == 0)
				{
					Simulation._mode_pirate = true;
					StartCoroutine("checkDamage", 0.5f);
					getPirateDetails();
				}
			}
			return;
		}
	}

	public virtual void getPirateDetails()
	{
		pirateArea = UnityEngine.Object.Instantiate(Resources.Load(new StringBuilder("Pirates/").Append(PirateAreaPrefab).ToString()), Vector3.zero, Quaternion.identity) as GameObject;
		Simulation.PopUp_inst.StartCoroutine(Simulation.PopUp_inst.Show_Immediate(StartGame.str_piratesNear));
		chase_music.Play();
	}

	public virtual void OnTriggerExit(Collider  hit)
	{
		if (!dontRun)
		{
			if (Simulation._mode_treasure)
			{
				return;
			}
			if (hit.gameObject.tag == "Boat" && Simulation._mode_pirate)
			{
				Simulation._mode_pirate = false;
				Simulation._mode_preview = false;
				timeToRespawn = (int)Time.time;
				endPirateSuccess();
			}
			return;
		}
	}

	public virtual void endPirateSuccess()
	{
		Simulation.PopUp_inst.StartCoroutine(Simulation.PopUp_inst.Show_Immediate(StartGame.str_piratesEnd));
		StartCoroutine(fadeOutAudio());
		ParticleSystem[] effects = UnityEngine.Object.FindObjectsOfType(typeof(ParticleSystem)) as ParticleSystem[];
		for (int i = 0; i < effects.Length; i++)
		{
			ParticleSystem obj = effects[i];
			if (obj.gameObject.name.IndexOf("particle11") != -1)
			{
				UnityEngine.Object.Destroy(obj.gameObject);
			}
		}
		UnityEngine.Object.Destroy(pirateArea);
		pirateArea = null;
	}

	public virtual IEnumerator endPirateFailure()
	{
		chase_music.Stop();
		Simulation.Functions_inst.PlayAudioClip(missionFailedMusic, Vector3.zero, 0.2f);
		ParticleSystem[] effects = UnityEngine.Object.FindObjectsOfType(typeof(ParticleSystem)) as ParticleSystem[];
		for (int i = 0; i < effects.Length; i++)
		{
			ParticleSystem obj = effects[i];
			if (obj.gameObject.name.IndexOf("particle11") != -1)
			{
				UnityEngine.Object.Destroy(obj.gameObject);
			}
		}
		yield return new WaitForSeconds(5f);
		UnityEngine.Object.Destroy(pirateArea);
		pirateArea = null;
	}

	public virtual IEnumerator fadeOutAudio()
	{
		while (chase_music.volume > 0f)
		{
			// From the 0.05 it is reset to, the fade takes about 50 frames; restoring the volume
			// afterward keeps the next chase audible.
			chase_music.volume -= 0.001f;
			yield return null;
		}
		chase_music.Stop();
		chase_music.volume = 0.05f;
	}

	public virtual void Main()
	{
	}
}
