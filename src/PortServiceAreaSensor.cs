/*
 * Switches a port between night and day looks while a collider tagged "Boat" is inside its
 * trigger. Night means the port lights are on and every child of PortGlasses gets the night
 * material; leaving the trigger restores day.
 */
using UnityEngine;

public class PortServiceAreaSensor : MonoBehaviour
{
	public GameObject PortLights;
	public Transform PortGlasses;
	public Material Day_Material;
	public Material Night_Material;

	/// <summary>
	/// Tracks the current look, so each physics step only swaps materials when the look changes.
	/// </summary>
	private bool LightsOn;


	public virtual void Start()
	{
		PortLights.SetActiveRecursively(false);
		LightsOn = false;
	}

	public virtual void OnTriggerExit(Collider hit)
	{
		if (hit.transform == null) return;
		if (hit.transform.tag != "Boat") return;

		// The lights are switched off on exit and the window glass goes back to its day material.
		if (LightsOn)
			SetPortDay();
	}

	public virtual void OnTriggerStay(Collider hit)
	{
		if (hit.transform == null) return;
		if (hit.transform.tag != "Boat") return;

		// Night is any hour below 5 or above 18: hour 19 gives night, hour 18 gives day.
		if (TimeOfDay._TimeOfDay_Hour < 5 || TimeOfDay._TimeOfDay_Hour > 18)
		{
			if (!LightsOn)
				SetPortNight();
		}
		else if (LightsOn)
			SetPortDay();
	}

	public virtual void SetPortNight()
	{
		if (PortLights != null)
			PortLights.SetActiveRecursively(true);

		if (PortGlasses != null)
		{
			for (int i = 0; i < PortGlasses.childCount; i++)
				PortGlasses.GetChild(i).gameObject.renderer.material = Night_Material;
		}

		LightsOn = true;
	}

	public virtual void SetPortDay()
	{
		if (PortLights != null)
			PortLights.SetActiveRecursively(false);

		if (PortGlasses != null)
		{
			for (int i = 0; i < PortGlasses.childCount; i++)
				PortGlasses.GetChild(i).gameObject.renderer.material = Day_Material;
		}

		LightsOn = false;
	}

	/// <summary>
	/// Only activates the lights; the glass materials and LightsOn stay as they are.
	/// </summary>
	public virtual void SetPortLights()
	{
		if (PortLights == null) return;

		PortLights.SetActiveRecursively(true);
	}
}
