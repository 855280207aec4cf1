/*
 * While a boat exists and port mode is off, keeps this wake object 3 units behind the boat in
 * boat-local space each frame and follows its heading.
 */
using System;
using UnityEngine;

[Serializable]
public class Wake : MonoBehaviour
{
    private Transform tr;

    public Wake()
    {
    }

    public virtual void Start()
    {
        tr = transform;
    }

    public virtual void Update()
    {
        if (Simulation._boat == null)
            return;
        // In port the wake is lowered to y -5000 and left there.
        if (Simulation._mode_port)
        {
            Vector3 position = tr.position;
            position.y = -5000;
            tr.position = position;
            return;
        }
        Transform boatTransform = Simulation._boat.transform;
        tr.position = boatTransform.TransformPoint(0, 0, -3);
        Quaternion rotation = tr.rotation;
        // Only the raw y component of the quaternion is copied, not a Euler angle; x, z and w keep
        // this object's own values.
        rotation.y = boatTransform.rotation.y;
        tr.rotation = rotation;
    }
    public virtual void Main() { }
}
