/*
 * Steers the object with mouse yaw and axis input, then snaps it to hoverDistance above whatever
 * surface lies below.
 */
using UnityEngine;

[System.Serializable]
public class Fly : MonoBehaviour
{
  public float speed = 10.0f;
  public float hoverDistance = 5.0f;
  public float rotateSpeed = 10.0f;

  private Vector3 rotation = Vector3.zero;
  public virtual void Update()
  {
    rotation.y = rotation.y + Input.GetAxis("Mouse X") * rotateSpeed;
    transform.eulerAngles = rotation;
    transform.Translate(Input.GetAxis("Horizontal") * Time.deltaTime * speed, 0, Input.GetAxis("Vertical") * Time.deltaTime * speed);

    RaycastHit hit = default(RaycastHit);
    // The ray starts 1000 units up, so ground above the object's current height is also found.
    // With no hit, the height stays as moved.
    if (Physics.Raycast(transform.position + (Vector3.up * 1000), -Vector3.up, out hit))
    {
      transform.position = hit.point + (Vector3.up * hoverDistance);
    }
  }
}
