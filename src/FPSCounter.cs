using UnityEngine;

// Attach this script to any object to make a framerate counter.
// A good idea is to parent this to the Main Camera, and
// position the counter in a viewport corner.

[System.Serializable]
public class FPSCounter : MonoBehaviour
{
    // How quickly the display of FPS updates.
    // If this is 0.5, the display will update twice a second.
    public	 float updateInterval = 0.5F;

    private	 double lastInterval; // Last interval end time
    private	 int frames = 0; // Frames over current interval
    private	 float fps; // Current FPS

    public	 void Start() {
        lastInterval	= Time.realtimeSinceStartup;
        frames			= 0;
    }

	public	 void OnGUI()
	{
		GUILayout.Label("" + fps.ToString("f2"));
	}
	
    /// <summary>
    /// Averages over the interval instead of per frame; for example 30 frames in 0.5 s gives 60.
    /// </summary>
    public	 void Update()
	{
        ++frames;

        float timeNow = Time.realtimeSinceStartup;
        if(timeNow > lastInterval + updateInterval)
        {
            // The division is floating-point because the elapsed time is double.
            fps				= (float)(frames / (timeNow - lastInterval));
            frames			= 0;
            lastInterval	= timeNow;
        }
    }
}
