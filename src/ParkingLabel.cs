/*
 * Makes the label of the current destination port bob up and down and keeps every label facing the
 * camera, laid flat with pitch 90 and roll 0.
 */
using UnityEngine;

[System.Serializable]
public class ParkingLabel : MonoBehaviour
{
    public int start_y = 20; 	// 20 / 110 performance: 70
    public float distance_units = 2; 	// 2.0f / 10.0f = 8
    public int portNum; 	

    private Transform tr;

    public void OnEnable()
    {
        tr = this.transform;
        GameObject temp_obj = transform.parent.Find("PortSensor").gameObject;
        // Reads the port number from a sibling named "PortSensor", so the label must sit under
        // that port's parent.
        portNum = temp_obj.GetComponent<PortSensor>().portNo;
    }

    public void Update()
    {
        if (Simulation._destination_port == portNum)
        {
            // PingPong bounces between 0 and distance_units. Time.time 1.5 gives PingPong(3, 2) =
            // 1, so y = 21.
            float new_y = start_y + Mathf.PingPong(Time.time * 2, distance_units);
            Vector3 temp_pos = tr.position;
            tr.position = new Vector3(temp_pos.x, new_y, temp_pos.z);
        }
        // LookAt turns the label toward the camera; the next two writes keep only the resulting
        // yaw.
        tr.LookAt(Simulation._camera.transform, Vector3.up);

        Vector3 temp_angle_0 = tr.eulerAngles;
        tr.eulerAngles = new Vector3(90, temp_angle_0.y, temp_angle_0.z);

        Vector3 temp_angle_1 = tr.eulerAngles;
        tr.eulerAngles = new Vector3(temp_angle_1.x, temp_angle_1.y, 0);
    }

    public void Main()
    {
    }
}
