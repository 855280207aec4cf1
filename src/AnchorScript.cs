/*
 * Hides the assigned label object at start; disableLabel turns it on again.
 */
using UnityEngine;

[System.Serializable]
public class AnchorScript : MonoBehaviour {

	public GameObject myLabel;

	public virtual void Start() {
		myLabel.active = false;
	}

	public virtual void disableLabel() {
		myLabel.active = true;
	}
}
