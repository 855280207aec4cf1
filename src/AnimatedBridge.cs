using UnityEngine;
using System.Collections;

[System.Serializable]
public class AnimatedBridge : MonoBehaviour {

	public Transform bridgeLeft;
	public Transform bridgeRight;
	public float rotationDamping;

	public AnimatedBridge() {
		rotationDamping = 0.3f;
	}

	/// <summary>
	/// Both triggers react only to objects tagged "Boat". Any other collider is ignored.
	/// </summary>
	public virtual void OnTriggerExit(Collider hit) {
		if (hit.transform == null) {
			return;
		}
		if (hit.transform.tag != "Boat") {
			return;
		}

		StopAllCoroutines();
		StartCoroutine(BridgeClose());
	}

	public virtual void OnTriggerEnter(Collider hit) {
		if (hit.transform == null) {
			return;
		}
		if (hit.transform.tag != "Boat") {
			return;
		}
		
		StopAllCoroutines();
		StartCoroutine(BridgeOpen());
	}

	/// <summary>
	/// Lowers the X angle from its current value (0 when closed) to -80 by rotationDamping each
	/// frame. At the default 0.3 that takes about 267 frames. Y and Z are kept from each leaf's
	/// current rotation.
	/// </summary>
	public virtual IEnumerator BridgeOpen() {
		float step = Mathf.DeltaAngle(0, bridgeLeft.rotation.eulerAngles.x);
		while (step > -80f) {
			yield return null;
			step -= rotationDamping;
			bridgeLeft.rotation = Quaternion.Euler(new Vector3(step, bridgeLeft.rotation.eulerAngles.y, bridgeLeft.rotation.eulerAngles.z));
			bridgeRight.rotation = Quaternion.Euler(new Vector3(step, bridgeRight.rotation.eulerAngles.y, bridgeRight.rotation.eulerAngles.z));
		}
	}

	/// <summary>
	/// The reverse of BridgeOpen. It starts from the angle the bridge is at now (-80 when open)
	/// and steps back up to 0.
	/// </summary>
	public virtual IEnumerator BridgeClose() {
		float step = Mathf.DeltaAngle(0, bridgeLeft.rotation.eulerAngles.x);
		while (step < 0) {
			yield return null;
			step += rotationDamping;
			bridgeLeft.rotation = Quaternion.Euler(new Vector3(step, bridgeLeft.rotation.eulerAngles.y, bridgeLeft.rotation.eulerAngles.z));
			bridgeRight.rotation = Quaternion.Euler(new Vector3(step, bridgeRight.rotation.eulerAngles.y, bridgeRight.rotation.eulerAngles.z));
		}
	}
}
