/*
 * Switches rendering and sound between underwater and above-water states as the camera crosses a
 * height of 0.5. Update recomputes the static _underwater flag every frame, but the two state
 * methods act only on a change, guarded by isUnder, so their work runs once per crossing. Going
 * under hides the skydome, shows caustics, turns off reflection and refraction, swaps the fog
 * density and hides the winch and throttle renderers; coming up reverses these steps.
 */
using UnityEngine;

[System.Serializable]
public class CameraUnderwater : MonoBehaviour {
	
	public float UnderwaterFogDensity;
	
	[System.NonSerialized]
	public static bool _underwater;
	
	private bool isUnder;
	private GameObject rain;
	private GameObject skydome;
	private AudioSource underwater_snd;
	private AudioSource wind_snd;
	private float currentFogDensity;
	
	public void Start(){
		
		// Start looks up the rain object, the skydome and the wind sound by name and logs a
		// message for each one not found.
		rain=transform.parent.Find("Rain").gameObject;
		if(rain==null)Debug.Log("Rain Object not found");
		
		skydome=GameObject.Find("Skydome");
		if(skydome==null)Debug.Log("Skydome Object not found");
		
		wind_snd=GameObject.Find("Wind-Blowing").GetComponent<AudioSource>();
		if(wind_snd==null)Debug.Log("Wind-Blowing/Audiosource not found");

	}
	
	public void Update(){
		_underwater=transform.position.y<0.5f;
		
		if(_underwater) setUnderwater(); else setOverwater();
	}
	
	public void setUnderwater()
	{
		if(!isUnder)
		{
			// Depth 1 draws this camera over lower-depth cameras while underwater.
			camera.depth=1;
			
			GetComponent<WaterPostEffect>().enabled=_underwater;
			Simulation._under_snd.audio.Play();
			
			Ocean.renderReflection = false;
			Ocean.renderRefraction = false;
			Ocean.renderUnderwaterRefraction = _underwater;
			Ocean.renderUnderwater = _underwater;
			Ocean.renderWaterDepth = _underwater;
			Ocean.waterDirtyness = 0.02f;
			
			// The fog density in use is saved before the underwater value replaces it, and
			// setOverwater restores it.
			currentFogDensity=RenderSettings.fogDensity;
			RenderSettings.fogDensity = UnderwaterFogDensity;
			
			// Rain and wind are toggled only when TimeOfDay._weather is 2, in both directions.
			if(TimeOfDay._weather==2) 
			{
				rain.active=false;
				wind_snd.enabled=false;
				rain.audio.Stop();
			}
			
			skydome.active=false;
			
			Simulation._caustics.active=true;
			
			if(Simulation._winch.active)
				foreach(Transform t in Simulation._winch.transform.parent)
					t.gameObject.renderer.enabled=false;
			
			if(Simulation._throttle.active)
				foreach(Transform t in Simulation._throttle.transform)
					t.gameObject.renderer.enabled=false;
			
			isUnder=true;
		}
	}
	
	public void setOverwater()
	{
		if(isUnder)
		{
			// Depth returns to -1 unless docking mode is on, in which case it stays at 1.
			if(!Simulation._mode_docking)camera.depth=-1;
			
			GetComponent<WaterPostEffect>().enabled=_underwater;
			Simulation._under_snd.audio.Stop();
			
			Ocean.renderReflection = true;
			Ocean.renderRefraction = true;
			Ocean.renderUnderwaterRefraction = _underwater;
			Ocean.renderUnderwater = _underwater;
			Ocean.renderWaterDepth = _underwater;
			Ocean.waterDirtyness = 0.02f;
			
			RenderSettings.fogDensity = currentFogDensity;
			
			if(TimeOfDay._weather==2) 
			{
				rain.active=true;
				wind_snd.enabled=true;
				rain.audio.Play();
			}
			
			skydome.active=true;
			
			Simulation._caustics.active=false;
			
			if(Simulation._winch.active)
				foreach(Transform t in Simulation._winch.transform.parent)				
					t.gameObject.renderer.enabled=true;
			
			if(Simulation._throttle.active)
				foreach(Transform t in Simulation._throttle.transform)
					t.gameObject.renderer.enabled=true;
					
			isUnder=false;
		}
	}
	
	public void RenderingPath_Deffered()
	{
		Camera.main.renderingPath = RenderingPath.DeferredLighting;
	}
	
	public void RenderingPath_Forward()
	{
		Camera.main.renderingPath = RenderingPath.Forward;
	}
}
