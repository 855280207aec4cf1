/*
 * Enables the root object's Boyancy when this renderer becomes visible, unless BobbingBoat is
 * enabled. Boyancy is disabled again when no camera sees the renderer.
 */
using UnityEngine;

[System.Serializable]
public class visibility_Boat : MonoBehaviour
{
	private Transform parentObject;
	private Boyancy boyancy;
	private BobbingBoat bobbingBoat;
	
	private bool onboyancy;
	
	public virtual void OnEnable()
	{
		// Both components are looked up on the topmost transform, not on the immediate parent.
		parentObject = transform.root;
		boyancy = parentObject.gameObject.GetComponent<Boyancy>();
		bobbingBoat = parentObject.gameObject.GetComponent<BobbingBoat>();
	}
	
	public virtual void OnBecameVisible()
	{
		if (bobbingBoat.enabled == false)
			boyancy.enabled = true;
	}
	
	public virtual void OnBecameInvisible()
	{
		boyancy.enabled = false;
	}
}
