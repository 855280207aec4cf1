/// <summary>
/// Each frame, moves the object's height back and forth between start_y and start_y plus
/// distance_units, then turns it toward Simulation's camera, with the x angle forced to 90 and the
/// z angle to 0.
/// </summary>
[System.Serializable]
public class SelfPingPongLabel : UnityEngine.MonoBehaviour
{
    public int start_y;
    public float distance_units;
    private UnityEngine.Transform tr;
    public SelfPingPongLabel()
    {
        start_y = 20;
        distance_units = 2f;
    }
    public virtual void OnEnable() => tr = transform;
    public virtual void Update()
    {
        // Time is doubled, so the cycle runs twice as fast. Example: at time 1.5 with distance 2,
        // PingPong(3, 2) is 1 and the height is 21.
        float height = start_y + UnityEngine.Mathf.PingPong(UnityEngine.Time.time * 2, distance_units);
        UnityEngine.Vector3 position = tr.position;
        position.y = height;
        tr.position = position;

        tr.LookAt(Simulation._camera.transform, UnityEngine.Vector3.up);
        UnityEngine.Vector3 angles = tr.eulerAngles;
        angles.x = 90;
        tr.eulerAngles = angles;
        angles = tr.eulerAngles;
        angles.z = 0;
        tr.eulerAngles = angles;
    }
}
