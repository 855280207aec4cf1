/*
 * At start, logs the name of each scene object tagged Wake1 or Wake2, then logs FINISHED once the
 * scan is done.
 */
using UnityEngine;

[System.Serializable]
public class AllTags : MonoBehaviour
{
	public virtual void Start()
	{
		GameObject[] array = (GameObject[])FindObjectsOfType(typeof(GameObject));
		
		for (int i = 0, j = array.Length; i < j; i++)
		{
			if (array[i].tag == "Wake1")
				Debug.Log(array[i].name);
			
			if (array[i].tag == "Wake2")
				Debug.Log(array[i].name);
		}
		Debug.Log("FINISHED");
	}
}
