using UnityEngine;

/// <summary>
/// While enabled, walks the character along its waypoints and round again. A tourist gets its
/// path from the spawn point it is parented to (PortSensor): the point's other children.
/// </summary>
[System.Serializable]
public class HumanPath : MonoBehaviour
{
    public Transform[] waypoints;
    public float waypointRadius = 0.5f;
    public float speed = 1.0f;

    private int targetwaypoint;

    public void OnEnable()
    {
        if ((waypoints == null || waypoints.Length == 0) && transform.parent != null)
        {
            System.Collections.Generic.List<Transform> path = new System.Collections.Generic.List<Transform>();
            foreach (Transform point in transform.parent)
                if (point.GetComponent<HumanPath>() == null) path.Add(point);
            waypoints = path.ToArray();
        }
    }

    public void Update()
    {
        if (waypoints == null || waypoints.Length == 0) return;

        Vector3 target = waypoints[targetwaypoint].position;
        target.y = transform.position.y;
        transform.LookAt(target);
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);

        if (Vector3.Distance(transform.position, target) < waypointRadius)
        {
            targetwaypoint++;
            if (targetwaypoint >= waypoints.Length)
                targetwaypoint = 0;
        }
    }
}
