/*
 * Slides the object along world Z by mover units per second, 0.5 by default as set in the
 * constructor.
 */
using UnityEngine;

[System.Serializable]
public class Move : MonoBehaviour
{
  public float mover;
	
  public Move()
  {
    mover = 0.5f;
  }
  
  public virtual void Update()
  {
    Vector3 position = transform.position;
    position.z = transform.position.z + mover * Time.deltaTime;
    transform.position = position;
  }
}
