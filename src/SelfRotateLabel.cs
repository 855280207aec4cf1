/// <summary>
/// Spins the object about its own forward axis (local z) at rotateSpeed degrees per second, scaled
/// by frame time.
/// </summary>
[System.Serializable]
public class SelfRotateLabel : UnityEngine.MonoBehaviour
{
    public int rotateSpeed;
    public SelfRotateLabel() => rotateSpeed = 60;
    public virtual void Update() => transform.Rotate(UnityEngine.Vector3.forward * rotateSpeed * UnityEngine.Time.deltaTime, UnityEngine.Space.Self);
}
