/*
 * Enables the parent's HumanPath while this renderer is visible and disables it when no camera
 * sees it. Without a HumanPath, nothing happens.
 */
using UnityEngine;

[System.Serializable]
public class visibility_Character : MonoBehaviour
{
	private Transform parentObject;
	private HumanPath humanPath;
	private Animation anim;
	
	public virtual void OnEnable()
	{
		parentObject = transform.parent;
		humanPath = parentObject.gameObject.GetComponent<HumanPath>();
	}
	
	public virtual void OnBecameVisible()
	{
		if (humanPath != null)
			humanPath.enabled = true;
	}
	
	public virtual void OnBecameInvisible()
	{
		if (humanPath != null)
			humanPath.enabled = false;
	}
}
