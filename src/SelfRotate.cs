/// <summary>
/// Spins the object about its own up axis at rotateSpeed degrees per second, scaled by frame time.
/// </summary>
[System.Serializable]
public class SelfRotate : UnityEngine.MonoBehaviour
{
    public int rotateSpeed;
    public SelfRotate() => rotateSpeed = 60;
    public virtual void Update() => transform.Rotate(UnityEngine.Vector3.up * rotateSpeed * UnityEngine.Time.deltaTime, UnityEngine.Space.Self);
}
