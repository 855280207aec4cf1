/*
 * Labels each port sign with the port name at the same index, then makes only the destination
 * port's sign flash.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MapSignControl : MonoBehaviour
{
	public GameObject[] portSigns;

	public virtual void Start()
	{
		for (int i = 0; i < portSigns.Length; i++)
		{
			TextMesh signMesh = portSigns[i].GetComponent<TextMesh>();
			signMesh.text = Simulation._ports[i];
		}
		SetFlashingObjects();
	}

	public virtual void SetFlashingObjects()
	{
		// Every child must carry a MapSignFlashing component, because each child's component is
		// switched off here.
		for (int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).gameObject.GetComponent<MapSignFlashing>().enabled = false;
		}
		// A value of -1 means there is no destination, so no sign flashes.
		if (Simulation._destination_port != -1)
		{
			portSigns[Simulation._destination_port].GetComponent<MapSignFlashing>().enabled = true;
		}
	}

	public virtual void Main()
	{
	}
}
