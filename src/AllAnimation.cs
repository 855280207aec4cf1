/*
 * At start, logs every scene object found with an Animation component, prefixed by its parent's
 * name or an empty string.
 */
using UnityEngine;

[System.Serializable]
public class AllAnimation : MonoBehaviour
{
	public virtual void Start()
	{
		GameObject[] array = (GameObject[])FindObjectsOfType(typeof(GameObject));
		
		for (int i = 0, j = array.Length; i < j; i++)
		{
			if (array[i].GetComponent<Animation>() != null)
				print((array[i].transform.parent != null ? array[i].transform.parent.name : "") + " - " + array[i].name);
		}
	}
}
