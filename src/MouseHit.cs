/*
 * On release of the left mouse button, casts a ray from the main camera through the cursor and
 * logs the first collider hit.
 */
using UnityEngine;

[System.Serializable]
public class MouseHit : MonoBehaviour
{
  public RaycastHit hit;
  public virtual void Update()
  {
    if (Input.GetMouseButtonUp(0))
    {
      Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
      Debug.DrawRay(ray.origin, ray.direction * 1000, Color.yellow);
      if (Physics.Raycast(ray, out hit))
      {
        print(hit.collider.name);
      }
    }
  }
}
