using UnityEngine;
using Boo.Lang;
using System;
using System.Collections;

[System.Serializable]
public class PerformanceInGame : MonoBehaviour {
	public Light dayLight;
	public Light nightLight;
	
	public int shaderLevel;

  


    public virtual void Start(){
    	shaderLevel = SystemInfo.graphicsShaderLevel;
    
    
	    // CAMERA STUFF
	    StartCoroutine(PerformanceTweaks());  
	  

	    // TERRAIN TWEAKS
	    StartCoroutine(QualityTweaks(StartGame._game_level)); 
    }





	// PERFORMANCE TWEAKS
	public virtual IEnumerator PerformanceTweaks () {

        // Waits only once, for half a second. Simulation._camera_inner is used below without a
        // second check.
        if (Simulation._camera_inner==null) yield return new WaitForSeconds(0.5f);

		// description on http://docs.unity3d.com/Documentation/Manual/MobileOptimizationRenderingOptimizations.html 

		// TONEMAPPING 
		if (shaderLevel <= 20) // non HDR
   		Simulation._camera_inner.GetComponent<Camera>().hdr = false;
   		 	


   		// ANTIALIASING
   		AntialiasingAsPostEffect antialiasing = Simulation._camera_inner.GetComponent<AntialiasingAsPostEffect>();

   		// Without braces the else pairs with the inner if, so a camera with no
   		// AntialiasingAsPostEffect component is left alone.
   		if (antialiasing != null)
   		   if(shaderLevel <= 20)  // if doesnt support HDR => doesnt support AO
   		      antialiasing.enabled = false;   		      
   		   else{
   		   if(StartGame._game_AA) antialiasing.enabled = true;
   		     else antialiasing.enabled = false;
   		   }



        // SHADOWS
        if (shaderLevel <= 20){ // NON HDR
            dayLight.shadows = LightShadows.None;
            nightLight.shadows = LightShadows.None;
        }
        else{	
     		// The player's shadow toggle only takes effect on hardware with shader level above 20.
     		// Both lights always get the same shadow mode.
     		if (StartGame._game_shadows)	{
     			dayLight.shadows = LightShadows.Hard;
	    		nightLight.shadows = LightShadows.Hard;
     		}	
     		else {
     			dayLight.shadows = LightShadows.None;
	   		 	nightLight.shadows = LightShadows.None; 
     		}
        }
    
   		
   		//DEPTH OF FIELD
   		DepthOfField dof = Simulation._camera_inner.GetComponent<DepthOfField>();
   		if (dof != null){
   			// Any device name containing "ATI" turns depth of field off, even if the player chose
   			// it.
   			if (SystemInfo.graphicsDeviceName.IndexOf("ATI") != -1)    // is NOT testted on ati cards 
			   		dof.enabled = false;
			   else{	
			   		if(StartGame._game_DOF) dof.enabled = true;  
			   		else dof.enabled = false;	   		
			   }
	   }	        
        
	}






    // GAME STYLES TWEAKS
    public virtual IEnumerator QualityTweaks (int level){	
    	// The delay lets other Start methods run first. Simulation._camera_inner is used at levels
    	// 0 and 3 to 5 without a null check.
    	yield return new WaitForSeconds(0.5f);	
    
		 // Unlike the menu, level 3 here uses a far clip of 1100. Levels 1 and 2 set Camera.main
		 // instead.
		 if (level == 0){
			// CAMERAS
			QualitySettings.SetQualityLevel (0, false);  // from Edit -> Project settings -> Quality
			Simulation._camera_inner.GetComponent<Camera>().farClipPlane=1000;
	     }
	 else if (level == 1){
			QualitySettings.SetQualityLevel (1, false);
			Camera.main.farClipPlane=1000;
		 }
   else if (level == 2){
			QualitySettings.SetQualityLevel (2, true);
			Camera.main.farClipPlane=1000;
		 }
   else if (level == 3){
			QualitySettings.SetQualityLevel (3, true);
			Simulation._camera_inner.GetComponent<Camera>().farClipPlane=1100;
		 }
   else if (level == 4){
			QualitySettings.SetQualityLevel (4, true);
			Simulation._camera_inner.GetComponent<Camera>().farClipPlane=1100;
		 }
   else if (level >= 5){
			QualitySettings.SetQualityLevel (5, true);
			Simulation._camera_inner.GetComponent<Camera>().farClipPlane=1100;
		 }
	
    }



	// GAME STYLES TERRAIN TWEAKS
	public virtual IEnumerator TerrainTweaks (Terrain m_Terrain, int level){
		// Mobile performance default optimized
		float lod1 = 0.5f; 
		float lod2 = 0.3f;


		// Settings are applied after a half-second delay, to the Terrain passed in rather than the
		// active one.
		yield return new WaitForSeconds(0.5f);	
		if(level == 0){         
			m_Terrain.heightmapPixelError = 35; // default, higher is lower quality   
			m_Terrain.basemapDistance = 200;     // basemap          
			m_Terrain.detailObjectDistance = 50; // small grass
			m_Terrain.detailObjectDensity = 0.5f; // low to keep good terrain color and small grass
			
			m_Terrain.treeDistance=600;   // length of rendered trees  
			m_Terrain.treeBillboardDistance=20;  
			m_Terrain.treeCrossFadeLength=10; // higher = better rendering distance for trees 
			
			m_Terrain.heightmapMaximumLOD=(int)lod1;
			m_Terrain.treeMaximumFullLODCount=20;  // higher = better quality trees 
			m_Terrain.castShadows= true; 
		}
		else if(level == 1){	
			m_Terrain.heightmapPixelError = 35; // default, higher is lower quality   
			m_Terrain.basemapDistance = 400;     // basemap distanace
			m_Terrain.detailObjectDistance = 50; // small grass
			m_Terrain.detailObjectDensity = 0.5f; // low to keep good terrain color and small grass

	    	m_Terrain.treeDistance=600;   // length of rendered trees  
			m_Terrain.treeBillboardDistance=30;  
			m_Terrain.treeCrossFadeLength=15; // higher = better rendering distance for trees 

			m_Terrain.heightmapMaximumLOD=(int)lod1;
			m_Terrain.treeMaximumFullLODCount=25;  // higher = better quality trees 
			m_Terrain.castShadows= true;
		}
		else if(level == 2){         
			m_Terrain.heightmapPixelError = 35; // higher is lower quality   
			m_Terrain.basemapDistance = 600;    // basemap distanace
			m_Terrain.detailObjectDistance = 75; // small grass
			m_Terrain.detailObjectDensity = 0.5f; // low to keep good terrain color and small grass

			m_Terrain.treeDistance=700;   // length of rendered trees  
			m_Terrain.treeBillboardDistance=30;  
			m_Terrain.treeCrossFadeLength=15; // higher = better rendering distance for trees 

			m_Terrain.heightmapMaximumLOD=(int)lod2;
			m_Terrain.treeMaximumFullLODCount=50;  // higher = better quality trees 
			m_Terrain.castShadows= true;  
		}         
		else if(level == 3){         
		    m_Terrain.heightmapPixelError = 25;  // higher is lower quality   
			m_Terrain.basemapDistance = 800;     // basemap distanace          
			m_Terrain.detailObjectDistance = 100; // big grass
			m_Terrain.detailObjectDensity = 0.6f; // low to keep good terrain color and small grass
			
			m_Terrain.treeDistance=900;   // length of rendered trees  
			m_Terrain.treeBillboardDistance=50;  
			m_Terrain.treeCrossFadeLength=15; // higher = better rendering distance for trees 
			
			m_Terrain.heightmapMaximumLOD=(int)lod2;
			m_Terrain.treeMaximumFullLODCount=100;  // higher = better quality trees 
			m_Terrain.castShadows= true;      
		}         
		else if(level == 4){         
		  	m_Terrain.heightmapPixelError = 25;  // higher is lower quality   
			m_Terrain.basemapDistance = 900;     // basemap distanace          
			m_Terrain.detailObjectDistance = 120; // small grass
			m_Terrain.detailObjectDensity = 0.65f; // low to keep good terrain color and small grass
			
			m_Terrain.treeDistance=1000;   // length of rendered trees  
			m_Terrain.treeBillboardDistance=60;  
			m_Terrain.treeCrossFadeLength=15; // higher = better rendering distance for trees 
			
			m_Terrain.heightmapMaximumLOD=0;
			m_Terrain.treeMaximumFullLODCount=140;  // higher = better quality trees 
			m_Terrain.castShadows= true; 
		}         
		else if(level >= 5){
			m_Terrain.heightmapPixelError = 20;  // higher is lower quality   
			m_Terrain.basemapDistance = 1200;     // basemap distanace          
			m_Terrain.detailObjectDistance = 150; // small grass
			m_Terrain.detailObjectDensity = 0.8f; // low to keep good terrain color and small grass
			
			m_Terrain.treeDistance=1200;   // length of rendered trees  
			m_Terrain.treeBillboardDistance=60;  
			m_Terrain.treeCrossFadeLength=20; // higher = better rendering distance for trees 
			
			m_Terrain.heightmapMaximumLOD=0;
			m_Terrain.treeMaximumFullLODCount=220;  // higher = better quality trees 
			m_Terrain.castShadows= true; 
		}
		else if(level == -1){
			m_Terrain.heightmapPixelError = 30;     // higher is lower quality   
			m_Terrain.basemapDistance = 400;       // basemap distanace          
			m_Terrain.detailObjectDistance = 200;  // small grass
			m_Terrain.detailObjectDensity = 0.7f;  // low to keep good terrain color and small grass
			
			m_Terrain.treeDistance = 200;    // length of rendered trees  
			m_Terrain.treeBillboardDistance= 50;  
			m_Terrain.treeCrossFadeLength = 10; // higher = better rendering distance for trees 
			
			m_Terrain.heightmapMaximumLOD = 0;
			m_Terrain.treeMaximumFullLODCount = 50;  // higher = better quality trees 
			m_Terrain.castShadows= false; 
		}
		
		
	}





	// Try choose best level depend at device graphic card, FillRate(pixels per second), Memory, CPU cores...
	// from to UnityScript docs at http://docs.unity3d.com/ScriptReference/SystemInfo.html
	public virtual int AutoChooseQualityLevel (){
		int graphicsSL = SystemInfo.graphicsShaderLevel;	
        int graphicsFillRate = SystemInfo.graphicsPixelFillrate;
        int graphicsMemory = SystemInfo.graphicsMemorySize;
        int cpuCount = SystemInfo.processorCount;


		// if pixelfilllate <0  the not supported, 
        // so come up with approximate number in this case
        int graphicsFillRateTmp = graphicsFillRate;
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
         float pixelsNeeded = width*height * 30f / 1000000f;


         // Pixelate level via width and Print available pixels per frame vs needed.
         float[] pixelNeedLevel = { 5, 30, 80, 130, 200, 320 };
	     // Same estimate as Performance.AutoChooseQualityLevel, but the result is returned instead
	     // of stored in a field.
	     int i = 0;
	     while (i < 5 && graphicsFillRateTmp > pixelsNeeded * pixelNeedLevel[i+1]) i++;
	     	
	     StartGame._user_settings = String.Format("res:{0}x{1}. Fillrate need:{2} has:{3}, SM:{4} ==> {5} level", width, height, pixelsNeeded, graphicsFillRateTmp, graphicsSL, i);
	     Debug.Log("@@ " + StartGame._user_settings);     
	     return i;	    
	     
	}







}
