/*
 * Loads a scene in the background as soon as this object starts and draws a full-screen background
 * with a progress bar and a percentage label while it loads. Start waits on the loading coroutine,
 * which each frame copies the load progress into progressMeter and progress_str; OnGUI reads those
 * two fields and draws everything in a 1600x1200 layout scaled to the real screen.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ProgressBar : MonoBehaviour
{
    public string levelToLoad;
    public Texture2D progressBarEmpty;
    public Texture2D progressBarFull;
    public Texture2D bgImage;
    public float progressMeter;
    private string progress_str;
    public GUISkin hudSkin;

    private Vector2 pos = new Vector2(480, 1050), size = new Vector2(642, 28);
    private float nativeHorizontalResolution = 1600;
    private float nativeVerticalResolution = 1200;

    IEnumerator Start()
    {
        yield return StartCoroutine(LoadLevelWithProgress(levelToLoad));
        Debug.Log("Loading complete");
    }

    IEnumerator LoadLevelWithProgress(string levelToLoad)
    {
        var async = Application.LoadLevelAsync(levelToLoad);
        while(!async.isDone)
        {
            progressMeter = async.progress*100;
            // The format keeps one decimal, so a progress of 0.455 shows as "45.5 %".
            progress_str = string.Format("{0:#,0.0}", progressMeter)+" %";
            Debug.Log("%: " + async.progress);
            yield return null;
        }
    }

    void OnGUI()
    {
        // On an 800x600 screen both factors are 0.5, so the bar drawn at (480, 1050) lands at
        // (240, 525).
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / nativeHorizontalResolution, Screen.height / nativeVerticalResolution, 1)); 
        GUI.skin = hudSkin;
        GUI.DrawTexture (new Rect (0, 0, nativeHorizontalResolution, nativeVerticalResolution), bgImage, ScaleMode.StretchToFill);
        GUI.Label(new Rect(800, 1000, 50, 30), progress_str, "fntValuesWhite");
        GUI.DrawTexture(new Rect(pos.x,pos.y,size.x,size.y),progressBarEmpty);
        // Each percent adds 6.34 native pixels, so 100 % gives 634 px inside the 642 px empty bar,
        // starting 4 px in.
        GUI.DrawTexture(new Rect(pos.x+4,pos.y,progressMeter*6.34f,size.y),progressBarFull);
    }

    public void Main(){}
}
