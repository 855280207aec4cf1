// Stand-in for the rope package's Rope2: a rope between two objects. RebuildRope spans it between PointA
// and PointB (the links are kept as their two ends), DestroyRope takes it down.
using UnityEngine;

public class Rope2 : MonoBehaviour
{
	public GameObject PointA;
	public GameObject PointB;
	public bool built;
	public float length;

	public void RebuildRope()
	{
		built = PointA != null && PointB != null;
		length = built ? Vector3.Distance(PointA.transform.position, PointB.transform.position) : 0f;
	}

	public void DestroyRope()
	{
		built = false;
		length = 0f;
	}
}
