/*
 * Logs the name of each object that stays in contact, once per physics step.
 */
using UnityEngine;

[System.Serializable]
public class Swim_Collide : MonoBehaviour
{

	public virtual void OnCollisionStay(Collision other)
	{
		print("XXX--->" + other.gameObject.name);
	}
}
