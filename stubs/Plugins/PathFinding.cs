// Stand-in for the path-finding package: the steering agent that moves its object (toward its target at
// up to m_maxSpeed), the path manager and the terrain it plans on.
using UnityEngine;

public class SteeringAgentComponent : MonoBehaviour
{
	public float m_maxSpeed = 1f;
	public Transform m_target;

	void Update()
	{
		if (m_target == null) return;
		transform.position = Vector3.MoveTowards(transform.position, m_target.position, m_maxSpeed * Time.deltaTime);
	}
}

public class PathTerrainComponent : MonoBehaviour { }

public class PathManagerComponent : MonoBehaviour
{
	public PathTerrainComponent m_pathTerrainComponent;
}
