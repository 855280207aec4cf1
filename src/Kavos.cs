using UnityEngine;

/// <summary>
/// A bollard of a dock (its name holds "kavos", so PortSensor.enableKavous shows it only in the port
/// the boat is in). Clicked while docking, it makes a rope fast from itself to the boat: the rope
/// (tag "ropeLink") holds the boat against the drift until the docking ends (removeKavos).
/// </summary>
[System.Serializable]
public class Kavos : MonoBehaviour {

	private GameObject rope;

	public virtual void OnMouseDown() {
		if (!Simulation._mode_docking || rope != null)
			return;
		rope = new GameObject("Rope");
		rope.tag = "ropeLink";
		Rope2 r = rope.AddComponent<Rope2>();
		r.PointA = gameObject;
		r.PointB = Simulation._boat;
		r.RebuildRope();
		Simulation._drag_force = 0;		// made fast: no more drift
		Simulation._click_snd.GetComponent<AudioSource>().Play();
		Debug.Log(Time.time + " ROPE MADE FAST: " + transform.parent.name);
	}

	/// <summary>DockingMode and DockingSensor broadcast it when the docking ends: the rope goes after the delay.</summary>
	public virtual void removeKavos(float delay) {
		if (rope != null)
			Destroy(rope, delay);
		rope = null;
	}
}
