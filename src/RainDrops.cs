/*
 * Keeps a rain particle emitter at the camera's horizontal position on the water plane, or 200
 * below it when camera index 1 is used, and emits only while enabled.
 */
using UnityEngine;

[System.Serializable]
public class RainDrops : MonoBehaviour
{
    private Transform tr;
    private Transform camera_tr;

    public RainDrops()
    {  
    }
    
    public void Start()
    {
        tr = transform;
        camera_tr = Simulation._camera.transform;
    }
    
    public void OnEnable()
    {
        particleEmitter.emit = true;
    }
    
    public void Update()
    {
        // Follows the camera in x and z only; height is then forced to 0.
        tr.position = camera_tr.position;
        
        Vector3 v = tr.position;
        v.y = 0;
        tr.position = v;

        if(Simulation._cameraIndex==1)
        {
            var v02 = tr.position;
            v02.y = -200;
            tr.position = v02;
        }
    }

    public void OnDisable()
    {
        particleEmitter.emit = false;
    }

    public void Main(){}
}
