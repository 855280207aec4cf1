/*
 * Switches the one active camera behaviour on the shared camera object and shows a fading label
 * that names the view. The static SelectCamera enables a behaviour by index and records it in
 * Simulation._cameraIndex. Update maps four hotkeys to indices 0 to 3, and each press starts a
 * fade coroutine whose end hides the label. OnGUI draws that label laid out for 1600 by 1200 and
 * scaled to the screen.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Cameras : MonoBehaviour {
	/// <summary>
	/// These values match indices that SelectCamera takes.
	/// </summary>
	public enum Names { INSIDE = 3, RESCUE = 6, MISSION2_PREVIEW = 8 }
	private int cameraIndex;
	private Vector3 startPoint;
	private Vector3 endPoint;
	private float startTime;
	public float duration = 1.0f;
	public int defaultCamera = 3;
	public GUISkin hudSkin; //GUI Skin
	private float alpha; //GUI Alpha.
	public Texture2D cameraTex;
	private bool cameraView;
	private string cameraLabel;
	
	private float ratio_x;
	private float ratio_y;
	private float nativeHorizontalResolution = 1600.0f;
	private float nativeVerticalResolution = 1200.0f;
	
	public IEnumerator Start () 
	{
		// Screen size divided by the 1600 by 1200 layout gives the GUI scale; at 800 by 600 both
		// ratios are 0.5.
		ratio_x = Screen.width/nativeHorizontalResolution;
		ratio_y= Screen.height/nativeVerticalResolution;
		
		cameraView=false;
		
		Simulation._camera.camera.aspect=4.0f/3.0f;
		Simulation._camera.GetComponent<BlurEffect>().enabled=false;
		yield break;
	}
	
	public static void SelectCamera(int cameraIndex)
	{
		if(Simulation._camera!=null) 
		{			
			// Each behaviour is enabled only when its index matches, so a call leaves at most one
			// of them on; an index outside 0 to 9 turns them all off.
			Simulation._camera.GetComponent<CameraFollow>().enabled=(cameraIndex==2);
			Simulation._camera.GetComponent<CameraOrbit>().enabled=(cameraIndex==3);
			Simulation._camera.GetComponent<CameraSkipper>().enabled=(cameraIndex==1);
	        Simulation._camera.GetComponent<CameraFirstPerson>().enabled=(cameraIndex==0);
			Simulation._camera.GetComponent<CameraDock>().enabled=(cameraIndex==4);
			
			Simulation._camera.GetComponent<CameraPhoto>().enabled=(cameraIndex==5);
			Simulation._camera.GetComponent<CameraRescue>().enabled=(cameraIndex==6);
			Simulation._camera.GetComponent<CameraFollowCharacter>().enabled=(cameraIndex==7);
			Simulation._camera.GetComponent<CameraSwim>().enabled=(cameraIndex==9);
			Simulation._camera.GetComponent<CameraPreview>().enabled=(cameraIndex==8);
			// The index is recorded only when Simulation._camera exists.
			Simulation._cameraIndex=cameraIndex;
		}
	} 
		
 	public void Update ()
 	{
        // The hotkeys act only while the current index is below 4, so the views at 4 and above
        // cannot be switched away from here.
        if(Input.GetButtonDown("Camera Orbit") && Simulation._cameraIndex<4) // Switches to orbit Camera.
        {
            SelectCamera(3);
            cameraView = true;
            cameraLabel = StartGame._orbit_camera;
            // Each press stops the earlier fade and starts another, so only the newest label fades.
            StopAllCoroutines();
            StartCoroutine(FadeOnGUIAlpha(2.0f, Fade.Out));
        }
       if(Input.GetButtonDown("Camera Action") && Simulation._cameraIndex<4) // Switches to Action Camera
       {
        	SelectCamera(2);
            cameraView = true;
            cameraLabel = StartGame._action_camera;
            StopAllCoroutines();
            StartCoroutine(FadeOnGUIAlpha(2.0f, Fade.Out));
        }
       if(Input.GetButtonDown("Camera On Board") && Simulation._cameraIndex<4) // Switches to Skipper Camera.
       {
        	SelectCamera(1);
            cameraView = true;
            cameraLabel = StartGame._onboard_camera;
            StopAllCoroutines();
            StartCoroutine(FadeOnGUIAlpha(2.0f, Fade.Out));
        }
        if(Input.GetButtonDown("Camera First Person") && Simulation._cameraIndex<4) // Switches to First Person Camera.
        {
        	SelectCamera(0);
            cameraView = true;
            cameraLabel = StartGame._firstperson_camera;
            StopAllCoroutines();
            StartCoroutine(FadeOnGUIAlpha(2.0f, Fade.Out));
        }
        
 	}
	
    public void OnGUI() // draw GUI.
    {    
        if (cameraView)
        {
            // Resolution independent rendering.
            GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(ratio_x, ratio_y, 1));
            //Set GUI skin.
            GUI.skin = hudSkin; 
            // Setting alpha.
            GUI.color = new Color(1,1,1,alpha);
            // These coordinates are in the 1600 by 1200 layout; the GUI matrix set above scales
            // them to the screen.
            GUI.DrawTexture(new Rect(1410, 60, 47, 63), cameraTex);
            GUI.Label(new Rect(1460, 70, 150, 30), cameraLabel, "fntLightBlue");
        }
    }
    
    public IEnumerator FadeOnGUIAlpha(float timer, Fade fadeType)
    {
        // Fade.Out lerps from 2 to 0 and halves the result, so alpha falls from 1 to 0 over timer
        // seconds; with timer 2, after one second i is 0.5 and alpha is 0.5. Fade.In rises from 0
        // to 0.5.
        var start = fadeType == Fade.In ? 0.0f : 2.0f;
        var end = fadeType == Fade.In ? 1.0f : 0.0f;
        var i = 0.0f;
        var step = 1.0f/timer;
        while(i < 1.0f)
        {
            i += step * Time.deltaTime;
            alpha = Mathf.Lerp(start, end, i)*0.5f;
            yield return null;
            }
        // When the fade finishes, the label stays hidden until the next hotkey press.
        cameraView = false;
    }
}
