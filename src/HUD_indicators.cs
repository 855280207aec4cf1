using UnityEngine;
using System.Collections;

[System.Serializable]
public class HUD_indicators : MonoBehaviour
{
    public Texture2D bgGUI;
    public Texture2D bgSpeed;
    public Texture2D bgBar;
    public Texture2D speed_needle;
    public Texture2D wind_needle;
    public Texture2D target_needle;
    public AudioClip click;
    [System.NonSerialized]
    public static bool button_pressed = false;
    [System.NonSerialized]
    public static float current_speed_needle;
	public GUISkin hudSkin;
	
	private Matrix4x4 matrixBackup;
    private float guiRatio;

    private float s_width;
    private float s_height;

    private float posx;
    private float posy;

    private float bgx;
    private float bg_width;

    private float speedx;
    private float speedy;
	private float speed_width;
	private float speed_pivot;
	
	private float b_anchor_x;
    private float b_anchor_y;
    private float b_radar_x;
	private float b_radar_y;
    private float b_dive_x;
    private float b_dive_y;
    private float b_info_x;
    private float b_info_y;
    private float b_size;
	
	private float sliders_y;
    private float sliders_width;
	private float sliders_height;
	
    private float slider1_x;
    private float slider2_x;
    private float slider_width;
	private float slider_height;
    private float slider_bar_height;
	
	private float slider_y;
	private float sliderTxt_height;

    private float w_speed_x;
    private float w_speed_y;
    private float w_speed_width;
    private float w_speed_height;
	
	private float dist_x;
    private float dist_y;
    private float dist_width;
    private float dist_height;

    private float port_x;
    private float port_y;
    private float port_w;

    private float port_anchor_x;
    private float port_anchor_y;

    private float port_exit_x;
    private float port_exit_y;
    public Texture2D b_Anchor_Dis;
    public Texture2D b_Radar_Dis;
    public Texture2D b_Dive_Dis;
    public Texture2D b_Info_Dis;
	
	public GUIStyle slider_red_style;
	public GUIStyle slider_orange_style;
	public GUIStyle slider_bar1;
	public GUIStyle slider_bar2;
	
	private string windSpeedStr;
	private string distanceStr;
	private float angle_to_destination;
	private bool speedVisible;
	
	public virtual IEnumerator Start ()
	{
		// Layout numbers are in pixels of a 3792-wide reference screen, and this ratio scales them
		// all. At 1920 wide it is about 0.506, so the 1111-wide panel becomes about 563. It is
		// computed only once, in Start.
		guiRatio = Screen.width*1f/3792;
		s_width = 1111*guiRatio;
		s_height = 680*guiRatio;
		
	    posx = Screen.width - s_width;
        posy = Screen.height - s_height;

        bgx = 433*guiRatio;
        bg_width = 678*guiRatio;
		
		speedx = Screen.width - 640*guiRatio;
        speedy = Screen.height - 603*guiRatio;
		speed_width = 478*guiRatio;
		speed_pivot = speed_width*0.5f;
		
		w_speed_x = 190*guiRatio;
        w_speed_y = 350*guiRatio;
        w_speed_width = 100*guiRatio;
        w_speed_height = 62*guiRatio;
		
		dist_x = 672*guiRatio;
        dist_y = 598*guiRatio;
        dist_width = 90*guiRatio;
        dist_height = 44*guiRatio;

        sliders_y = Screen.height - 150*guiRatio;
        sliders_width = 900*guiRatio;
        sliders_height = 100*guiRatio;
		
        slider1_x = 150*guiRatio;
        slider2_x = 655*guiRatio;
        slider_y = 40*guiRatio;
        slider_width = 254*guiRatio;
        slider_height = 19*guiRatio;
        slider_bar_height = 59*guiRatio;
		
		slider_red_style.fixedWidth = 18*guiRatio;
		slider_red_style.fixedHeight = 20*guiRatio;
		slider_orange_style.fixedWidth = 18*guiRatio;
		slider_orange_style.fixedHeight = 20*guiRatio;
        sliderTxt_height = 26*guiRatio;
		
        b_size = 71*guiRatio;
        b_anchor_x = 766*guiRatio;
        b_anchor_y = 16*guiRatio;
		b_radar_x = 839*guiRatio;
        b_radar_y = 51*guiRatio;
        b_dive_x = 894*guiRatio;
        b_dive_y = 107*guiRatio;
        b_info_x = 935*guiRatio;
        b_info_y = 175*guiRatio;
		
		speedVisible = true;
		
		// The texts and the target angle refresh every 0.2 s, not every frame, so they can lag the
		// boat slightly.
		StartCoroutine("DigitalIndicators", 0.2f);
		yield break;
	}
	
	public virtual IEnumerator DigitalIndicators (float waitTime)
	{
		while(true)
		{
            yield return new WaitForSeconds(waitTime);
			
			// In port mode nothing is recalculated, so the last distance and wind strings are
			// kept.
			if(Simulation._mode_port)
			{
			}
			else if(Simulation._mode_photo || Simulation._mode_menu || Simulation._mode_treasure || Simulation._mode_dive || Pause._IsGamePaused)
			{
				continue;
			}
			else
			{
				if(Simulation._destination_port!=-1)
				{
					Vector2 targetSpot = Simulation._portsPosition[Simulation._destination_port];
					var boat_transform = Simulation._boat.transform;
					// The distance is rounded up to whole world units and stored for other
					// scripts. The shown value is that number divided by 100, so 1234 units
					// displays as "12.3".
					Simulation._distanceToDestination = Mathf.CeilToInt(Vector2.Distance(targetSpot,new Vector2(boat_transform.position.x, boat_transform.position.z)));
					float dist = 0.01f * Simulation._distanceToDestination;
					distanceStr = dist.ToString("f1");
					// The port's 2D position holds world x and z. Converting it into the boat's
					// local space and taking Atan2(x, z) gives degrees from the bow. The result is
					// 0 dead ahead and positive to starboard, which matches the clockwise rotation
					// used for the target needle.
					var localTarget = boat_transform.InverseTransformPoint(targetSpot.x, 0f, targetSpot.y);
					angle_to_destination = Mathf.Atan2(localTarget.x, localTarget.z) * Mathf.Rad2Deg;
				}
				else
				{
					distanceStr = string.Empty;
					// -1 marks "no destination" for the distance field, matching the -1 used for
					// the port index.
					Simulation._distanceToDestination = -1;	
				}
				
				// The wind text is refreshed in any mode that reaches this branch, including when
				// no port is chosen.
				windSpeedStr = Weather._wind_speed.ToString();
			}
		}
	}
	
	public virtual void OnEnable ()
	{
		// Start has run (guiRatio is set), so a re-enabled HUD refreshes again.
		if(guiRatio > 0)
			StartCoroutine("DigitalIndicators", 0.2f);
	}
	
	public virtual void OnDisable ()
    {
		Simulation._b_info = 0;
		// Stopping all coroutines also cancels any pending disableInfo. Resetting _b_info to 0
		// leaves the info button disabled until something else sets it again.
		StopAllCoroutines();
	}
	
	public virtual IEnumerator disableInfo ()
    {
        yield return new WaitForSeconds(60);
        // The reset happens only if the button is still in state 2, so a state set elsewhere
        // during the 60 s wait is not overwritten.
        if(Simulation._b_info == 2)
             Simulation._b_info = 0;
    }
 

    public virtual void OnGUI ()
    {
		if(Simulation._mode_photo)
			return;
		
		if(Simulation._mode_menu)
			return;
		
		if(Simulation._mode_preview)
			return;
		
		// The whole HUD stays hidden while that object is active.
		if(Simulation.BIDProperty_inst.gameObject.active)
			return;
		
		if(Pause._IsGamePaused)
			return;
		
        GUI.skin = hudSkin;
		
		if(Simulation._mode_port)
		{
			return;
		}
		else
			button_pressed = false;
		
		// Visibility is reset on every pass. The radar-on and dive-on branches below turn it off
		// again for this pass only.
		speedVisible = true;
		
		GUI.BeginGroup(new Rect(posx,posy,s_width,s_height));

        GUI.DrawTexture(new Rect(bgx,0,bg_width,s_height),bgGUI, ScaleMode.ScaleToFit);
		
		if(Simulation._b_anchor == 0)
        {
            GUI.DrawTexture(new Rect(b_anchor_x,b_anchor_y,b_size,b_size), b_Anchor_Dis, ScaleMode.ScaleToFit);
        }
        else if(Simulation._b_anchor == 1)
        {
           if(GUI.Button(new Rect(b_anchor_x,b_anchor_y,b_size,b_size),"","b_Anchor"))
            {
                AudioSource.PlayClipAtPoint(click, Vector3.zero);
                button_pressed = true;
                Simulation.DockingMode_inst.StartCoroutine_Auto(Simulation.DockingMode_inst.buttonAnchorOn());
            }
        }
        else
        {
            if(GUI.Button(new Rect(b_anchor_x,b_anchor_y,b_size,b_size),"","b_Undock"))
            {
                AudioSource.PlayClipAtPoint(click, Vector3.zero);
                button_pressed = true;
                Simulation.DockingMode_inst.buttonAnchorCancel();
            }
        }
		
		if(Simulation._b_info == 0)
		{
			GUI.DrawTexture(new Rect(b_info_x,b_info_y,b_size,b_size), b_Info_Dis, ScaleMode.ScaleToFit);
		}
        else if(GUI.Button(new Rect(b_info_x,b_info_y,b_size,b_size),"","b_Info"))
        {
			AudioSource.PlayClipAtPoint(click, Vector3.zero);
            button_pressed = true;
			
			// The message is re-added on every press in states 1 and 2. Only the first press
			// starts the 60 s timer that returns state 2 to 0.
			Simulation.Messages_inst.AddMessage(Simulation._currentMessage);
			
			if(Simulation._b_info == 1)
			{
                Simulation._b_info = 2;
                StartCoroutine_Auto(disableInfo());
			}
        }
		
		if(Simulation._b_radar == 0)
        {
            GUI.DrawTexture(new Rect(b_radar_x,b_radar_y,b_size,b_size), b_Radar_Dis, ScaleMode.ScaleToFit);
        }
        else if(Simulation._b_radar == 1)
        {
           if(GUI.Button(new Rect(b_radar_x,b_radar_y,b_size,b_size),"","b_Radar"))
            {
                AudioSource.PlayClipAtPoint(click, Vector3.zero);
                button_pressed = true;
                Simulation._radar.active = true;
                Simulation._b_radar = 2;
            }
        }
        else
        {
			// While the radar is on, the speed dial is hidden. The wind and target needles are
			// still drawn below.
			speedVisible = false;
			
            if(GUI.Button(new Rect(b_radar_x,b_radar_y,b_size,b_size),"","b_Radar_On"))
            {
                AudioSource.PlayClipAtPoint(click, Vector3.zero);
                button_pressed = true;
                Simulation._radar.active = false;
                Simulation._b_radar = 1;
				speedVisible = true;
            }
        }
		
        if(Simulation._b_dive == 0)
        {
            GUI.DrawTexture(new Rect(b_dive_x,b_dive_y,b_size,b_size), b_Dive_Dis, ScaleMode.ScaleToFit);
        }
        else if(Simulation._b_dive == 1)
        {
            if(GUI.Button(new Rect(b_dive_x,b_dive_y,b_size,b_size),"","b_Dive"))
            {
                button_pressed = true;
                if(Simulation._divingGear == 0)
                    Simulation.PopUp_inst.StartCoroutine_Auto(Simulation.PopUp_inst.Show_Immediate(StartGame.str_nohaveGear));
                else
                    Simulation.Treasure_inst.StartCoroutine_Auto(Simulation.Treasure_inst.dive());
            }
        }
        else
        {
            if(GUI.Button(new Rect(b_dive_x,b_dive_y,b_size,b_size),"","b_Dive_On"))
            {
                button_pressed = true;
				speedVisible = false;
                Simulation.Treasure_inst.StartCoroutine_Auto(Simulation.Treasure_inst.backToBoat(1));
            }
        }
		
		GUI.Label(new Rect(dist_x, dist_y,dist_width,dist_height),distanceStr,"digitalStyle");
		
		GUI.EndGroup();
		
		// In dive mode the button panel still draws, but the trim or steering bar and the dials do
		// not.
		if(Simulation._mode_dive)
			return;
		
		GUI.BeginGroup(new Rect(0,sliders_y,sliders_width,sliders_height));
		
		if(Simulation._mode_docking)
		{
			GUI.DrawTexture(new Rect(slider1_x,0,slider_width,slider_bar_height),bgBar, ScaleMode.ScaleToFit);
			GUI.Label(new Rect(slider1_x,0,slider_width,sliderTxt_height),StartGame.str_Steering,"str_Bar");
			// The slider is used only as a display; its return value is ignored. A zero value is
			// drawn with the red thumb, anything else with the orange one.
			if(ThrottleHandler.steerIndicator == 0)
				GUI.HorizontalSlider(new Rect(slider1_x, slider_y, slider_width, slider_height),0f, -50f, 50f, slider_bar1, slider_red_style);
			else
				GUI.HorizontalSlider(new Rect(slider1_x, slider_y, slider_width, slider_height),ThrottleHandler.steerIndicator, -50f, 50f, slider_bar1, slider_orange_style);	
		}
		else if(Simulation._boat_type == Simulation.BoatType.SAILBOAT && Simulation._mode_sailing)
		{
			GUI.DrawTexture(new Rect(slider1_x,0,slider_width,slider_bar_height),bgBar, ScaleMode.ScaleToFit);
			GUI.Label(new Rect(slider1_x,0,slider_width,sliderTxt_height),StartGame.str_Trimming,"str_Bar");
			// The winch value is shown on a 0 to 18.6 scale. Values at or below zero are drawn as
			// 0 with the red thumb.
			if(WinchHandler.winchIndicator <= 0)
				GUI.HorizontalSlider(new Rect(slider1_x, slider_y, slider_width, slider_height), 0, 0, 18.6f, slider_bar1, slider_red_style);
			else
				GUI.HorizontalSlider(new Rect(slider1_x, slider_y, slider_width, slider_height), WinchHandler.winchIndicator, 0, 18.6f, slider_bar1, slider_orange_style);	
		}
		else
		{
			GUI.DrawTexture(new Rect(slider1_x,0,slider_width,slider_bar_height),bgBar, ScaleMode.ScaleToFit);
			GUI.Label(new Rect(slider1_x,0,slider_width,sliderTxt_height),StartGame.str_Steering,"str_Bar");
			if(ThrottleHandler.steerIndicator == 0)
				GUI.HorizontalSlider(new Rect(slider1_x, slider_y, slider_width, slider_height), 0f, -50f, 50f, slider_bar1, slider_red_style);
			else
				GUI.HorizontalSlider(new Rect(slider1_x, slider_y, slider_width, slider_height), ThrottleHandler.steerIndicator, -50f, 50f, slider_bar1, slider_orange_style);	
		}
		GUI.EndGroup();
		
		if(speedVisible)
		{
			// The group is square (speed_width on both sides), so the needles rotate around its
			// centre at speed_pivot.
			GUI.BeginGroup(new Rect(speedx,speedy,speed_width,speed_width));
			GUI.DrawTexture(new Rect(0,0,speed_width,speed_width),bgSpeed, ScaleMode.ScaleToFit);
			GUI.Label(new Rect(w_speed_x,w_speed_y,w_speed_width,w_speed_height),windSpeedStr,"digitalStyle");
			// Saving and restoring the matrix keeps each needle's rotation from carrying over to
			// later draws.
			matrixBackup = GUI.matrix;
			GUIUtility.RotateAroundPivot(current_speed_needle, new Vector2(speed_pivot,speed_pivot));
			GUI.DrawTexture(new Rect(0,0,speed_width,speed_width),speed_needle, ScaleMode.ScaleToFit);
			GUI.matrix = matrixBackup;
			GUI.EndGroup();
		}
		
		// This second group uses the same rectangle as the speed dial, so the wind and target
		// needles overlay the dial even when it is hidden.
		GUI.BeginGroup(new Rect(speedx,speedy,speed_width,speed_width));
		matrixBackup = GUI.matrix;
		GUIUtility.RotateAroundPivot(Weather._apparent_wind, new Vector2(speed_pivot,speed_pivot));
		GUI.DrawTexture(new Rect(0,0,speed_width,speed_width),wind_needle, ScaleMode.ScaleToFit);
		GUI.matrix = matrixBackup;
		
		// The target needle is drawn only when a port is chosen. It uses the angle stored by the
		// last DigitalIndicators pass.
		if(Simulation._destination_port != -1)
		{
			matrixBackup = GUI.matrix;
			GUIUtility.RotateAroundPivot(angle_to_destination, new Vector2(speed_pivot,speed_pivot));
			GUI.DrawTexture(new Rect(0,0,speed_width,speed_width),target_needle, ScaleMode.ScaleToFit);
			GUI.matrix = matrixBackup;
		}
		
		GUI.EndGroup();
    }
}
