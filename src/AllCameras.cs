/*
 * At start, logs the name of every scene object found with a Camera component.
 */
using UnityEngine;

[System.Serializable]
public class AllCameras : MonoBehaviour
{
	public virtual void Start()
	{
		GameObject[] array = (GameObject[])FindObjectsOfType(typeof(GameObject));
		
		for (int i = 0, j = array.Length; i < j; i++)
		{
			if (array[i].GetComponent<Camera>() != null)
				Debug.Log(array[i].name);
		}
	}
}
