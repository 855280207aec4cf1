/*
 * Picks a graphics quality level from 0 to 5 and a view style that selects one of four scene
 * cameras, and keeps both choices in static StartGame fields. Awake finds the cameras, and on the
 * macOS player it fixes quality at 2. Start otherwise estimates a level from hardware fill rate
 * and screen size, then applies the terrain and quality settings for the stored level. While
 * _guiOn is true, OnGUI draws the controls into current_game_level and current_game_style. Update
 * then copies any difference into StartGame and reapplies the cameras or the quality settings.
 */
using UnityEngine;
using Boo.Lang;
using System;

[System.Serializable]
public class Performance : MonoBehaviour {
	/// <summary>
	/// Result of AutoChooseQualityLevel; it is read only in Start, and only on first launch.
	/// </summary>
	int level;
	/// <summary>
	/// Written by the slider in OnGUI and compared in Update, so a new slider value takes effect in
	/// the next Update rather than during the GUI pass.
	/// </summary>
	int current_game_level;
	int current_game_style;


	/// <summary>
	/// OnEnable overwrites these with StartGame strings; the index order must match the style
	/// numbers 0–3 that changeCamera maps to cam0–cam3.
	/// </summary>
	string[] selStyleStrings = {"Grid 1", "Grid 2", "Grid 3", "Grid 4"};

     GameObject cam0;
     GameObject cam1;
     GameObject cam2;
     GameObject cam3;
     [NonSerialized]
     public static GameObject cam_inner;
	[NonSerialized]
	public static bool _guiOn;

	public GUISkin menuSkin;
	public GUIStyle optionsStyle;
	private float areaWidth = 720;
	private float areaHeight = 380;

	/// <summary>
	/// GUI rectangles are laid out for 1024x768; OnGUI scales by the real screen size, so at
	/// 2048x1536 every rect is drawn twice as large.
	/// </summary>
	private float nativeHorizontalResolution = 1024;
	private float nativeVerticalResolution = 768;

	public float updateInterval = 0.5F; 
	private double lastInterval; // Last interval end time 
	private int frames = 0; // Frames over current interval 
	public float fps; 


	public virtual void Awake(){	 
		cam0 = GameObject.Find("Camera-DEFAULT");
		cam1 = GameObject.Find("Camera-TROPIC");
		cam2 = GameObject.Find("Camera-CINEMATIC");
		cam3 = GameObject.Find("Camera-OLDSTYLE");

		// On the macOS player the quality index is set without the expensive changes flag, and
		// Start skips hardware detection there, so a first launch starts at level 2.
		if(Application.platform == RuntimePlatform.OSXPlayer){
		    QualitySettings.SetQualityLevel(2, false);  // from Edit -> Project settings -> Quality
		    if(StartGame._firstTime) StartGame._game_level = 2;
		}
	}



	public virtual void Start () {
		
		if(Application.platform != RuntimePlatform.OSXPlayer){  
		   AutoChooseQualityLevel();
		   // Only a first launch takes the detected level; later entries keep whatever
		   // StartGame._game_level already holds.
		   if(StartGame._firstTime) StartGame._game_level = level;
		}

		
		Debug.Log("@@ PERFORMANCE: selected level=" + StartGame._game_level);

		TerrainTweaks(StartGame._game_level);
		PerformanceTweaks(StartGame._game_level);      
        
	}
	

	public virtual void OnEnable(){
		// Restarts the FPS window so the first reading measures from the moment the component is
		// enabled.
		lastInterval = Time.time; 
		frames = 0;

		cam0.active = true;
        cam1.active = false;
        cam2.active = false;
        cam3.active = false;
        cam_inner = cam0; // default from start
        // Relies on cam_inner having just been set to cam0.
        setCameras();

        selStyleStrings[0] = StartGame.str_lvl_NORMAL;				
		selStyleStrings[1] = StartGame.str_lvl_TROPIC;
		selStyleStrings[2] = StartGame.str_lvl_CINEMATIC;
		selStyleStrings[3] = StartGame.str_lvl_OLDSTYLE;
	}



	public virtual void OnGUI () {
		if (!_guiOn) return;

		GUI.skin = menuSkin;
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity,
			new Vector3 (Screen.width / nativeHorizontalResolution, Screen.height / nativeVerticalResolution, 1.0f));

		// Set options choosed by player 
		string strFPS = "fps: " + fps.ToString("f2");
		GUI.Label(new Rect(660, 230, 100, 30), strFPS);
       

		// The slider returns a float, and the cast truncates it, so a drag to 3.9 selects 3. The
		// label below follows StartGame._game_level, which Update brings into line one frame
		// later.
		current_game_level = (int)GUI.HorizontalSlider (new Rect(400,330,200,30), StartGame._game_level, 0, 5);
		if(StartGame._game_level == 0)
			GUI.Label(new Rect(400, 340, 180, 40), StartGame.str_lvl_FASTEST);
		else if(StartGame._game_level == 1)
			GUI.Label(new Rect(400, 340, 180, 40), StartGame.str_lvl_FAST);
		else if(StartGame._game_level == 2)
			GUI.Label(new Rect(400, 340, 180, 40), StartGame.str_lvl_SIMPLE);
		else if(StartGame._game_level == 3)
			GUI.Label(new Rect(400, 340, 180, 40), StartGame.str_lvl_GOOD);
		else if(StartGame._game_level == 4)
			GUI.Label(new Rect(400, 340, 180, 40), StartGame.str_lvl_BEAUTIFUL);
		else if(StartGame._game_level == 5)
			GUI.Label(new Rect(400, 340, 180, 40), StartGame.str_lvl_FANTASTIC);

		// One column, so the four styles form a vertical list and the returned index is 0–3.
		current_game_style = GUI.SelectionGrid(new Rect (360, 430, 160, 140), StartGame._game_style, selStyleStrings, 1, optionsStyle);

		// These toggles write straight into StartGame and apply nothing here; PerformanceInGame
		// reads them when its coroutines run.
		StartGame._game_shadows = GUI.Toggle (new Rect (550, 430, 150, 30), StartGame._game_shadows, StartGame.str_game_shadows, optionsStyle);
		StartGame._game_DOF = GUI.Toggle (new Rect (550, 465, 150, 30), StartGame._game_DOF, StartGame.str_game_DOF, optionsStyle);
		StartGame._game_AA = GUI.Toggle (new Rect (550, 500, 150, 30), StartGame._game_AA, StartGame.str_game_AA, optionsStyle);

	}


	public virtual void Update () {
		
		if (!_guiOn) return;
		
 		++frames;
 		
 		// get actual time
 		float timeNow = Time.time; 
 
 		// FPS is frames divided by elapsed seconds; for example, 30 frames over 0.5 s gives 60.
 		// The counter then restarts for the next window.
 		if (timeNow >= (lastInterval + updateInterval)){ 
 			// FPS
 			fps = (float)(frames/(timeNow - lastInterval)); 

 			// Interval end reset 
 			frames = 0; 
			lastInterval = timeNow; 
 		}  


		// VIEW STYLE CHANGED ?, => apply new data 
		if(StartGame._game_style != current_game_style){		
			// StartGame is updated before changeCamera because changeCamera chooses the camera
			// from StartGame._game_style.
			StartGame._game_style = current_game_style;
			changeCamera();	
		}
		// LEVEL QUALITY CHANGED ? => apply new data 
		if(StartGame._game_level != current_game_level){
			// Stored first because ApplyChanges reads the level back from StartGame.
			StartGame._game_level = current_game_level;
			ApplyChanges();
		}
	}



	/// <summary>
	/// Runs the same terrain-then-quality sequence as Start for the current level.
	/// </summary>
	public virtual void ApplyChanges (){

		TerrainTweaks(StartGame._game_level);
	    PerformanceTweaks(StartGame._game_level);
	}



	// Try choose best level depend at device graphic card, FillRate(pixels per second), Memory, CPU cores...
	// from to UnityScript docs at http://docs.unity3d.com/ScriptReference/SystemInfo.html
	public virtual void AutoChooseQualityLevel (){
		int graphicsSL = SystemInfo.graphicsShaderLevel;	
        int graphicsFillRate = SystemInfo.graphicsPixelFillrate;
        int graphicsMemory = SystemInfo.graphicsMemorySize;
        int cpuCount = SystemInfo.processorCount;

		// if pixelfilllate <0  the not supported, 
        // so come up with approximate number in this case
        int graphicsFillRateTmp = graphicsFillRate;
        // A negative fill rate means the value is unknown, so one is estimated from shader level
        // and then scaled by CPU count and VRAM. For example, shader level 30 with 4 cores and
        // 1024 MB gives 3000 × 2 × 2 = 12000. A known fill rate is used unchanged.
        if (graphicsFillRate < 0) {
           if (graphicsSL < 10) 
               graphicsFillRateTmp = 1000;
           else if (graphicsSL < 20) 
               graphicsFillRateTmp = 1300;
           else if (graphicsSL < 30) 
              graphicsFillRateTmp = 2000;
           else
              graphicsFillRateTmp = 3000;

           // Readjust depending on available CPU count.
           if(cpuCount >= 6) graphicsFillRateTmp *= 3;
           else if (cpuCount >= 3) graphicsFillRateTmp *= 2;

           // Readjust depending on available VRAM size.
           if (graphicsMemory >= 512) graphicsFillRateTmp *= 2;
           else if (graphicsMemory <= 128) graphicsFillRateTmp /= 2;

        }


        // Determine how many pixels user can draw per frame, assuming 40-60Hz
        // This assumes 1-2 screen redraws for double-buffering, and assumes barely
        // maxing out the rated pixelfillrate
         int width = Screen.width;
         int height = Screen.height;
         // Screen pixels × 30, in millions; for example, 1920x1080 gives 62.208.
         float pixelsNeeded = width*height * 30f / 1000000f;


         // Pixelate level via width and Print available pixels per frame vs needed.
         float[] pixelNeedLevel = { 5, 30, 80, 130, 200, 320 };
	     // The level rises while the fill rate beats pixelsNeeded times the next threshold. With
	     // 12000 and 62.208, the checks pass 1866 (30), 4977 (80) and 8087 (130), then fail at
	     // 12442 (200), so the level is 3. Index 0 of the table is never compared.
	     level = 0;
	     while (level < 5 && graphicsFillRateTmp > pixelsNeeded * pixelNeedLevel[level+1]) level++;
	     	
	     // Saved in StartGame._user_settings so the detection summary is available beyond this log
	     // line.
	     StartGame._user_settings = String.Format("res:{0}x{1}. Fillrate need:{2} has:{3}, SM:{4} ==> {5} level", width, height, pixelsNeeded, graphicsFillRateTmp, graphicsSL, level);
	     Debug.Log("@@ PERFORMANCE: " +StartGame._user_settings);    
	     
	}

	



	// GAME STYLES CAMERAS TWEAKS	
     public virtual void PerformanceTweaks (int level){	

     // The level maps to the same quality index. Levels 0 and 1 pass false for applying expensive
     // changes, and levels 2 and up pass true. The far clip is 1000 up to level 3 and 1100 from
     // level 4, values of 5 and above are treated as 5, and a negative level changes nothing. The
     // clip change is skipped when Simulation._camera_inner is null.
     if (level == 0){
			// CAMERAS
			QualitySettings.SetQualityLevel (0, false);  // from Edit -> Project settings -> Quality
			if (Simulation._camera_inner!=null) Simulation._camera_inner.GetComponent<Camera>().farClipPlane=1000;
	     }
	  else if (level == 1){
			QualitySettings.SetQualityLevel (1, false);
			if (Simulation._camera_inner!=null) Simulation._camera_inner.GetComponent<Camera>().farClipPlane=1000;
		 }
   else if (level == 2){
			QualitySettings.SetQualityLevel (2, true);
			if (Simulation._camera_inner!=null) Simulation._camera_inner.GetComponent<Camera>().farClipPlane=1000;
		 }
   else if (level == 3){
			QualitySettings.SetQualityLevel (3, true);
			if (Simulation._camera_inner!=null) Simulation._camera_inner.GetComponent<Camera>().farClipPlane=1000;
		 }
   else if (level == 4){
			QualitySettings.SetQualityLevel (4, true);
			if (Simulation._camera_inner!=null) Simulation._camera_inner.GetComponent<Camera>().farClipPlane=1100;
		 }
   else if (level >= 5){
			QualitySettings.SetQualityLevel (5, true);
			if (Simulation._camera_inner!=null) Simulation._camera_inner.GetComponent<Camera>().farClipPlane=1100;
		 }

         }



	// GAME STYLES TERRAIN TWEAKS
	public virtual void TerrainTweaks (int level){
		// Mobile performance default
		float lod1 = 0.5f; 
		// Both values truncate to 0 when cast to int, so heightmapMaximumLOD ends up 0 at every
		// level.
		float lod2 = 0.3f;

		// Each branch sets the same ten properties on Terrain.activeTerrain, raising draw
		// distances and tree counts with the level; a negative level leaves the terrain untouched.
		if(level == 0){         
			Terrain.activeTerrain.heightmapPixelError = 35;  
			Terrain.activeTerrain.basemapDistance = 200;  
			Terrain.activeTerrain.detailObjectDistance = 50; 	
			Terrain.activeTerrain.detailObjectDensity = 0.5f;
			
			Terrain.activeTerrain.treeDistance=600;  
			Terrain.activeTerrain.treeBillboardDistance=20;  
			Terrain.activeTerrain.treeCrossFadeLength=50;
			
			Terrain.activeTerrain.heightmapMaximumLOD=(int)lod1;
			Terrain.activeTerrain.treeMaximumFullLODCount=20; 
			Terrain.activeTerrain.castShadows= true; 
		}
		else if(level == 1){	
			Terrain.activeTerrain.heightmapPixelError = 35; 
			Terrain.activeTerrain.basemapDistance = 350;
			Terrain.activeTerrain.detailObjectDistance = 50; 	 
			Terrain.activeTerrain.detailObjectDensity = 0.5f;

	    	Terrain.activeTerrain.treeDistance=600;  
			Terrain.activeTerrain.treeBillboardDistance=30; 
			Terrain.activeTerrain.treeCrossFadeLength=50;

			Terrain.activeTerrain.heightmapMaximumLOD=(int)lod1;
			Terrain.activeTerrain.treeMaximumFullLODCount=25; 
			Terrain.activeTerrain.castShadows= true;
		}
		else if(level == 2){         
			Terrain.activeTerrain.heightmapPixelError = 35; 
			Terrain.activeTerrain.basemapDistance = 600; 
			Terrain.activeTerrain.detailObjectDistance = 75; 	 
			Terrain.activeTerrain.detailObjectDensity = 0.7f;

			Terrain.activeTerrain.treeDistance=700;  
			Terrain.activeTerrain.treeBillboardDistance=30; 
			Terrain.activeTerrain.treeCrossFadeLength=50;

			Terrain.activeTerrain.heightmapMaximumLOD=(int)lod2;
			Terrain.activeTerrain.treeMaximumFullLODCount=50; 
			Terrain.activeTerrain.castShadows= true;  
		}         
		else if(level == 3){         
		    Terrain.activeTerrain.heightmapPixelError = 25;  
			Terrain.activeTerrain.basemapDistance = 800;         
			Terrain.activeTerrain.detailObjectDistance = 100; 	
			Terrain.activeTerrain.detailObjectDensity = 0.8f;
			
			Terrain.activeTerrain.treeDistance=900;  
			Terrain.activeTerrain.treeBillboardDistance=40;  
			Terrain.activeTerrain.treeCrossFadeLength=60;
			
			Terrain.activeTerrain.heightmapMaximumLOD=(int)lod2;
			Terrain.activeTerrain.treeMaximumFullLODCount=90; 
			Terrain.activeTerrain.castShadows= true;      
		}         
		else if(level == 4){         
		  	Terrain.activeTerrain.heightmapPixelError = 25; 
			Terrain.activeTerrain.basemapDistance = 900;      
			Terrain.activeTerrain.detailObjectDistance = 180; 	
			Terrain.activeTerrain.detailObjectDensity = 0.9f;
			
			Terrain.activeTerrain.treeDistance=1000;  
			Terrain.activeTerrain.treeBillboardDistance=60;  
			Terrain.activeTerrain.treeCrossFadeLength=60;
			
			Terrain.activeTerrain.heightmapMaximumLOD=0;
			Terrain.activeTerrain.treeMaximumFullLODCount=120; 
			Terrain.activeTerrain.castShadows= true; 
		}         
		else if(level >= 5){
			Terrain.activeTerrain.heightmapPixelError = 20;  
			Terrain.activeTerrain.basemapDistance = 1200;         
			Terrain.activeTerrain.detailObjectDistance = 200;
			Terrain.activeTerrain.detailObjectDensity = 0.9f;
			
			Terrain.activeTerrain.treeDistance=1200; 
			Terrain.activeTerrain.treeBillboardDistance=80; 
			Terrain.activeTerrain.treeCrossFadeLength=80;
			
			Terrain.activeTerrain.heightmapMaximumLOD=0;
			Terrain.activeTerrain.treeMaximumFullLODCount=200; 
			Terrain.activeTerrain.castShadows= true; 
		}		
	}





	// CAMERAS 
    public virtual void changeCamera (){          

        // Exactly one of the four cameras is left active and cam_inner follows it. A style outside
        // 0–3 changes neither, and the field of view is still set on the previous cam_inner.
        if (StartGame._game_style == 0){//1
           cam0.active = true;
           cam1.active = false;
           cam2.active = false;
           cam3.active = false;
           cam_inner = cam0;
        }
        else if (StartGame._game_style == 1){//2
           cam0.active = false;
           cam1.active = true;
           cam2.active = false;
           cam3.active = false;
           cam_inner = cam1;    
        }   
        else if (StartGame._game_style == 2){//3
           cam0.active = false;
           cam1.active = false;
           cam2.active = true;
           cam3.active = false;
           cam_inner = cam2;       
         } 
         else if (StartGame._game_style == 3){//4
           cam0.active = false;
           cam1.active = false;
           cam2.active = false;
           cam3.active = true;
           cam_inner = cam3;       
         }   
         cam_inner.camera.fieldOfView=82; 
     }
         

      public virtual void setCameras (){          
        
        // Coming back from the game turns depth of field off with a field of view of 82; otherwise
        // depth of field is on and the view narrows to 47. In both cases cam_inner must carry a
        // DepthOfField component.
        if (StartGame._backFromGame == true){
             cam_inner.GetComponent<DepthOfField>().enabled=false;
             cam_inner.camera.fieldOfView=82;
        }
        else {
             cam_inner.GetComponent<DepthOfField>().enabled=true;
             cam_inner.camera.fieldOfView=47;              
        }        
     }


	// Scope display resolutions
	public virtual void GetResolutions () {
		// Prints every supported resolution and then switches to the first entry in full screen;
		// an empty list would make resolutions[0] throw.
		Resolution[] resolutions = Screen.resolutions;
		
		foreach (Resolution res in resolutions ) {
			print(res.width+"x"+res.height);
		}
		Screen.SetResolution(resolutions[0].width, resolutions[0].height, true);

	}

	




	/// <summary>
	/// Affects only the camera tagged as main, which need not be cam_inner.
	/// </summary>
	public virtual void RenderingPath_Deffered (){
		Camera.main.renderingPath = RenderingPath.DeferredLighting;
	}
	
	
	public virtual void RenderingPath_Forward (){
		Camera.main.renderingPath = RenderingPath.Forward;
	}



}
