/*
 * Pressing S deactivates this object and all its children. The flag field is only reset to false
 * in Start.
 */
using UnityEngine;

[System.Serializable]
public class DisableHUD : MonoBehaviour
{
	public bool flag;
	
	public virtual void Start()
	{
		flag = false;
	}
	
	public virtual void Update()
	{
		if (Input.GetKeyDown("s"))
		{
			gameObject.SetActiveRecursively(false);
		}
	}
}
