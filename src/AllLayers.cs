/*
 * At start, logs the name of each scene object found on the layer named Opponent.
 */
using UnityEngine;

[System.Serializable]
public class AllLayers : MonoBehaviour
{
	public virtual void Start()
	{
		GameObject[] array = (GameObject[])FindObjectsOfType(typeof(GameObject));
		
		for (int i = 0, j = array.Length; i < j; i++)
		{
			if (array[i].layer == LayerMask.NameToLayer("Opponent"))
				Debug.Log(array[i].name);
		}
	}
}
