/*
 * Pressing L spawns a copy of pre at the position and rotation of at.
 */
using UnityEngine;

[System.Serializable]
public class Instantiate : MonoBehaviour
{
  public Transform at;
  public GameObject pre;
  public virtual void Update()
  {
    if (Input.GetKeyDown("l"))
    {
      Object.Instantiate(pre, at.position, at.rotation);
    }
  }
}
