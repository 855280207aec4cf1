// Stand-in for the water package's Boyancy: while enabled it keeps its object afloat on the Ocean's surface.
using UnityEngine;

public class Boyancy : MonoBehaviour
{
	void FixedUpdate()
	{
		Ocean ocean = (Ocean)FindObjectOfType(typeof(Ocean));
		if (ocean == null) return;
		Vector3 p = transform.position;
		p.y = ocean.GetWaterHeightAtLocation(p.x, p.z);
		transform.position = p;
	}
}
