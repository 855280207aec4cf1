/*
 * Pressing D deactivates this object and every child object.
 */
using UnityEngine;

[System.Serializable]
public class HUD_Off : MonoBehaviour
{
  public virtual void Update()
  {
    if (Input.GetKeyDown("d"))
    {
			
      gameObject.SetActiveRecursively(false);
    }
  }
}
