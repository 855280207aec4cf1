/*
 * Changes the boat's MoveBoat b_MaxSpeed by 5 per key press, up on the greater-than key and down
 * on the less-than key; no bound is applied here.
 */
using System;
using UnityEngine;

[Serializable]
public class TestNew : MonoBehaviour
{
	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.Greater))
		{
			MonoBehaviour.print("xxxxxx");
			Simulation._boat.GetComponent<MoveBoat>().b_MaxSpeed = Simulation._boat.GetComponent<MoveBoat>().b_MaxSpeed + 5;
		}
		else
		{
			if (Input.GetKeyDown(KeyCode.Less))
			{
				Simulation._boat.GetComponent<MoveBoat>().b_MaxSpeed = Simulation._boat.GetComponent<MoveBoat>().b_MaxSpeed - 5;
			}
		}
	}

	public virtual void Main()
	{
	}
}
