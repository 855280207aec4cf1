/*
 * Runs an in-game clock and drives the scene's sun, sky, fog, lightmaps and weather from it. Start
 * clears clouds and weather sounds, loads or builds a 24-entry per-hour wind forecast, then starts
 * the loops. loopTimeOfDay advances minutes and hours and nudges the forecast speed, and
 * setEnvironment reads the resulting day fraction to blend lighting and pick a weather band from
 * the current hour's wind speed. loopPortGlasses swaps day and night materials on tagged objects.
 * State is shared through the static fields and through slider, slider2 and Tod, which OnGUI and
 * setEnvironment write for each other. Simulation's dive and boat-buying modes override the
 * lighting and halt the weather.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[Serializable]
public class TimeOfDay : MonoBehaviour
{
	private LightmapData[] lightmaparray;
	public GameObject rain;
	public GameObject wind;
	/// <summary>
	/// Clock as "HH:MM", rewritten on each tick of loopTimeOfDay.
	/// </summary>
	public static String _TimeOfDay_text;
	/// <summary>
	/// Hour 0..23; also the index into both forecast lists.
	/// </summary>
	public static int _TimeOfDay_Hour;
	/// <summary>
	/// Wind direction in degrees for each of the 24 hours.
	/// </summary>
	public static List<int> _weatherForecastAngle;
	/// <summary>
	/// Wind speed for each hour, drawn as 2..37; setEnvironment copies the current hour's entry
	/// into ind.
	/// </summary>
	public static List<int> _weatherForecastSpeed;
	/// <summary>
	/// Weather state applied by setEnvironment: 0 calm, 1 cloudy band, 2 storm; -1 forces the next
	/// pass to apply one again.
	/// </summary>
	public static int _weather;
	/// <summary>
	/// Set true as soon as SetPortNight starts, so loopPortGlasses does not start it twice.
	/// </summary>
	public static bool LightsOn;
	public AudioClip thunderSound;
	
	public Material Day_Material;
	public Material Night_Material;
	public Light sun;
	public Light nightlight;
	public Light underwaterlight;
	public GameObject Cloud_dome;
	public GameObject cloud_High;
	public GameObject cloud_Low;
	
	/// <summary>
	/// Twice the folded day fraction in hours, 0..12: e.g. Hour 15 gives slider 0.625, slider2
	/// 0.375, Tod 9.
	/// </summary>
	public float Tod;
	
	public float slider;
	public float slider2;
	
	/// <summary>
	/// Multiplies deltaTime in LerpClouds; at 100 and 60 fps the step is about 1.67, which
	/// Mathf.Lerp clamps to 1, so sizes jump nearly at once.
	/// </summary>
	public float lerpCloudsTime = 100;
	
	public int mins;
	
	/// <summary>
	/// When true, Hour is set by hand and drives _TimeOfDay_Hour, and ind is no longer taken from
	/// the forecast.
	/// </summary>
	public bool manual;
	/// <summary>
	/// Wind speed that selects the weather band: below 23 calm, 23..32 cloudy, 33 and above storm.
	/// </summary>
	public int ind=23;
	/// <summary>
	/// Fractional hour; mins*0.01666 is about mins/60, so 14:30 gives about 14.5.
	/// </summary>
	public float Hour;
	
	public Color NightFogColor;
	public Color DuskFogColor;
	public Color MorningFogColor;
	public Color MiddayFogColor;
	public Color StormFogColor;
	public Color DiveFogColor;
	
	public float NightFogDensity;
	public float DuskFogDensity;
	public float MorningFogDensity;
	public float MiddayFogDensity;
	public float StormFogDensity;
	public float UnderwaterFogDensity;
	public float DiveFogDensity;
	
	
	
	public Color NightAmbientLight;
	public Color DuskAmbientLight;
	public Color MorningAmbientLight;
	public Color MiddayAmbientLight;
	public Color DiveAmbientLight;
	
	public Color NightTint;
	public Color DuskTint;
	public Color MorningTint;
	public Color MiddayTint;
	
	public Material SkyBoxMaterial1;
	public Material SkyBoxMaterial2;
	
	public Color SunNightColor;
	public Color SunDayColor;
	/// <summary>
	/// Lightmaps held back during the day and restored at night by SetLightMaps.
	/// </summary>
	public LightmapData[] lightArray; 
	
	
	
	
	public virtual void  Start (){
		// Dome alpha starts at 0 so the sky is clear until a weather band raises it.
		Color _cloudDomeColor=Cloud_dome.renderer.material.color;
		_cloudDomeColor.a=0;
		Cloud_dome.renderer.material.color=_cloudDomeColor;
		
		
		
		
		cloud_High.renderer.enabled=false;
		cloud_Low.renderer.enabled=false;				
		
		
		// Replaces the inspector value with the camera's child named "Rain".
		rain = Simulation._camera.transform.Find("Rain").gameObject;
		if (rain == null)
			Debug.Log ("Camera - Rain not found");
		
		
		underwaterlight.enabled = false;
		nightlight.enabled = false;
		
		
		wind.audio.volume = 0f;
		wind.audio.Stop ();
		rain.audio.volume = 0f;
		rain.active = false;
		Simulation.RainDrops_inst.enabled = false;
		// Cloud sizes start at 0 so LerpClouds grows them from nothing.
		cloud_High.GetComponent<ParticleRenderer>().maxParticleSize = 0f;
		cloud_Low.GetComponent<ParticleRenderer>().maxParticleSize = 0f;
		
		lightmaparray = LightmapSettings.lightmaps;
		LightsOn = false;
		_weather = 0;
		StartCoroutine(SetPortDay());
		// A resumed career gets back its saved forecast. Otherwise a new 24-hour forecast is
		// generated.
		if(!StartGame._new_game){
			// The copy loop indexes _speed by _angle's length, so the saved speed array must be at
			// least as long.
			int[] _angle=	PlayerPrefsX.GetIntArray("Weather angle");
			int[] _speed=	PlayerPrefsX.GetIntArray("Weather speed");
			_weatherForecastAngle=new List<int>();
			_weatherForecastSpeed=new List<int>();
			
			for(int i=0;i<_angle.Length;i++){
				_weatherForecastAngle.Add(_angle[i]);
				_weatherForecastSpeed.Add(_speed[i]);
				
			}
			
			
		}else{
			setDailyWind();
		}
		
		// setEnvironment runs every 0.3 s and loopPortGlasses every 1.2 s; loopTimeOfDay
		// recomputes its 4 s wait each tick.
		StartCoroutine("setEnvironment", 0.3f);
		StartCoroutine("loopTimeOfDay", 4f);
		StartCoroutine("loopPortGlasses", 1.2f);
	}
	
	/// <summary>
	/// Builds the full forecast: the first angle is 1..359, and each later hour drifts by -30..+29
	/// from the previous one, wrapped into range, e.g. 10 and a draw of -15 give 345. Speeds are
	/// drawn independently.
	/// </summary>
	public virtual  void setDailyWind (){
		int _old_angle;
		_weatherForecastAngle = new List<int>();
		_weatherForecastAngle.Add(UnityEngine.Random.Range(1,360));
		_old_angle = _weatherForecastAngle[0];
		
		for (int i=1; i<24; i++){
			_old_angle=UnityEngine.Random.Range(_old_angle-30, _old_angle+30);
			if (_old_angle < 0)
				_old_angle =360 + _old_angle;
			if (_old_angle >360)
				_old_angle -=360;
			_weatherForecastAngle.Add(_old_angle);
		}
		_weatherForecastSpeed = new List<int>();
		_weatherForecastSpeed.Add(UnityEngine.Random.Range(2,38)); 
		for (int i=1; i<24; i++)
			_weatherForecastSpeed.Add(UnityEngine.Random.Range(2,38)); 
		// On a new game or first run, hour 10 is forced to speed 3, a calm hour.
		if(StartGame._new_game || StartGame._firstTime)
			_weatherForecastSpeed[10]=3;
		
		
	}
	
	
	
	/// <summary>
	/// Rerolls only hours 21..23 and needs both lists to hold 24 entries; hour 21's angle is fresh,
	/// while the walk for 22 and 23 starts from the old hour 22 angle.
	/// </summary>
	public virtual  void setDailyWindLast3HrsOnly (){
		int _old_angle;
		_weatherForecastAngle[21]=UnityEngine.Random.Range(1,360);
		_old_angle = _weatherForecastAngle[22];
		for (int i=22; i<24; i++){
			_old_angle=UnityEngine.Random.Range(_old_angle-30, _old_angle+30);
			if (_old_angle < 0)
				_old_angle =360 + _old_angle;
			if (_old_angle >360)
				_old_angle -=360;
			_weatherForecastAngle[i]= _old_angle;
		}
		_weatherForecastSpeed[21] = UnityEngine.Random.Range(2,38); 
		_weatherForecastSpeed[22] = UnityEngine.Random.Range(2,38); 
		_weatherForecastSpeed[23] = UnityEngine.Random.Range(2,38); 
		
	}
	
	
	
	
	/// <summary>
	/// Outside dive mode, hours 0..4 and 19..23 switch to night materials and other hours to day
	/// ones, each only when LightsOn shows the other state.
	/// </summary>
	public virtual  IEnumerator loopPortGlasses ( float _waitTime  ){
		LightsOn=false;
		StartCoroutine(SetPortDay());
		while(true){
			yield return new WaitForSeconds(_waitTime);
			if(Simulation._mode_dive)continue;
			
			
			if(_TimeOfDay_Hour <5 ||_TimeOfDay_Hour>18){
				if(!LightsOn)
					StartCoroutine(SetPortNight());
			}else{
				if(LightsOn)
					StartCoroutine(SetPortDay());
			}
		}
	}
	
	/// <summary>
	/// Moves the current hour's speed one step per minute toward the next hour's, writing into the
	/// forecast itself. Example: 10 now and 14 next. diff 4 first meets mins at 56, and the speed
	/// rises to 11, 12, 13 and 14 at minutes 56..59, since diff shrinks as the value rises.
	/// </summary>
	public virtual  void lerpWindSpeed (){
		if(Simulation._mode_dive)return;
		int _oldHour_speed=_weatherForecastSpeed[_TimeOfDay_Hour];
		int _newhour=_TimeOfDay_Hour+1;
		// Hour 23 blends toward hour 0's entry.
		if(_newhour>23)_newhour=0;
		int _newHour_speed=_weatherForecastSpeed[_newhour];
		int _diff;
		
		if(_newHour_speed>_oldHour_speed){
			_diff=(_newHour_speed-_oldHour_speed);
			if(mins>=60-_diff)
				_weatherForecastSpeed[_TimeOfDay_Hour]=_weatherForecastSpeed[_TimeOfDay_Hour]+1;
		}else if(_newHour_speed<_oldHour_speed){
			_diff=(_oldHour_speed-_newHour_speed);
			if(mins>=60-_diff)
				_weatherForecastSpeed[_TimeOfDay_Hour]=_weatherForecastSpeed[_TimeOfDay_Hour]-1;
			
		}
	}
	
	
	
	/// <summary>
	/// Each pass is one game minute, and minute 59 rolls into the next hour.
	/// </summary>
	public virtual  IEnumerator loopTimeOfDay ( float _waitTime  ){
		mins=0;
		
		while(true){
			
			if(mins <59){
				mins++;
				
				lerpWindSpeed();
			}
			else{
				mins=0;
				_TimeOfDay_Hour++;
				if (_TimeOfDay_Hour>23){
					// Midnight counts a new day and rerolls hours 21..23. Rolling into hours 22
					// and 23 rebuilds the whole forecast.
					_TimeOfDay_Hour =0;
					Simulation._dayNum++;
					setDailyWindLast3HrsOnly();
				}
				if(_TimeOfDay_Hour>21)
					setDailyWind();
				
			}
			
			
			
			
			// The text uses the counter, while in manual mode the hour then follows the hand-set
			// Hour.
			_TimeOfDay_text= String.Format("{0:00}:{1:00}",_TimeOfDay_Hour,mins);
			if(!manual)
				Hour = _TimeOfDay_Hour + mins*0.01666f;
			else
				_TimeOfDay_Hour =(int) Hour;
			
			
			// Night minutes (hours 0..4 and 21..23) last 1.5 s against 4 s by day, so nights pass
			// faster.
			if(_TimeOfDay_Hour<5 ||_TimeOfDay_Hour>20)
				_waitTime =1.5f;
			else
				_waitTime =4;
			
			yield return new WaitForSeconds(_waitTime);
			
			
		}
	}
	public virtual void OnGUI (){
		
		
		
		
		// Day fraction 0..1; Tod uses slider2 from the latest setEnvironment pass.
		slider = Hour/24;
		Tod = slider2*24;
		
		if(Simulation._mode_dive)return;
		if(Input.GetMouseButtonDown(0) ||Input.GetMouseButtonUp(0)||Input.GetMouseButton(0))
			return;
		// Sun pitch is -90 at midnight, 0 at 06:00, 90 at noon and 180 at 18:00. It is left alone
		// while the left mouse button is down or changing.
		float _angle = (slider * 360) - 90;
		Vector3 _sunAngles = sun.transform.localEulerAngles;
		_sunAngles.x=_angle;
		sun.transform.localEulerAngles = _sunAngles;
		
	}
	
	public virtual  IEnumerator setEnvironment ( float wait  ){
		while(true){
		
		// While buying a boat, only the lights are switched and the weather work is skipped.
		if(Simulation._mode_buyBoat){
			underwaterlight.enabled = true;
			nightlight.enabled = false;
			sun.enabled = false;
			yield return new WaitForSeconds(wait);
			continue;
		}
		//underwater light
		if(Simulation._mode_dive){
				
			// Dive settings apply once, while the underwater light is still off; rain, wind and
			// storm are halted too.
			if(!underwaterlight.enabled){
				underwaterlight.enabled = true;
				nightlight.enabled = false;
				sun.enabled = false;
				RenderSettings.fogColor = DiveFogColor;
				RenderSettings.fogDensity = DiveFogDensity;	
				RenderSettings.ambientLight = DiveAmbientLight;
				rain.audio.volume = 0f;
				rain.active = false;
				wind.audio.volume = 0f;
				wind.audio.Stop ();
				Simulation.RainDrops_inst.enabled = false;
				StopCoroutine("Storm");
			}
				yield return new WaitForSeconds(wait);
				continue;
			
		}
		
		
		//normal sun
		if(!sun.enabled){
			sun.enabled = true;
			underwaterlight.enabled = false;
			// The weather is set up again below, as a dive stopped its rain, wind and storm.
			_weather = -1;
		}
		
		
		// slider*2 reaches 1 at noon; Color.Lerp clamps, so the afternoon keeps the day color.
		sun.color =Color.Lerp(SunNightColor, SunDayColor, slider*2);
		
		
		// Folds the day so slider2 is 0 at midnight and 0.5 at noon; exactly 0.5 leaves the last
		// value.
		if(slider<.5)
			slider2=slider;
		if(slider>.5)
			slider2=1-slider;
		
		// The storm band keeps a fixed dim sun. Otherwise 09:00 gives (0.375-0.2)*2.5 ≈ 0.44, and
		// the 0.4..1 clamp only holds while the night light is off.
		if(ind>=33)
			sun.intensity=0.35f;
		else{
			sun.intensity=(slider2-0.2f)*2.5f;
			if(!nightlight.enabled)
				sun.intensity= Mathf.Clamp(sun.intensity, 0.4f,1f);
			
		}
		
		
		//night environment
		if(Tod < 1) {
			RenderSettings.skybox = SkyBoxMaterial1;
			  RenderSettings.skybox.SetFloat("_Blend",0);
			SkyBoxMaterial1.SetColor("_Tint", NightTint);
			RenderSettings.ambientLight = NightAmbientLight;
			if(!CameraUnderwater._underwater)
					RenderSettings.fogDensity = NightFogDensity;
			RenderSettings.fogColor	= NightFogColor;
			
			
		}
		//dusk
		else if(Tod > 1 && Tod < 6) {
			
			
			RenderSettings.skybox = SkyBoxMaterial1;
			RenderSettings.skybox.SetFloat("_Blend",0);
			// Tod/2-2 runs -1.5..1; the color lerps clamp, so night colors hold until Tod 4, then
			// blend to dusk by Tod 6.
			RenderSettings.skybox.SetFloat("_Blend", Tod/2-2);
			SkyBoxMaterial1.SetColor("_Tint", Color.Lerp(NightTint, DuskTint, Tod/2-2));
			RenderSettings.ambientLight = Color.Lerp(NightAmbientLight, DuskAmbientLight, Tod/2-2);
			if(!CameraUnderwater._underwater)
					RenderSettings.fogDensity = DuskFogDensity;
			RenderSettings.fogColor	= Color.Lerp(NightFogColor, DuskFogColor, Tod/2-2);
			
			
		}
		//morning
		else if(Tod > 6 && Tod < 9) {
			RenderSettings.skybox = SkyBoxMaterial2;
			RenderSettings.skybox.SetFloat("_Blend",0);
			// Tod/2-3 runs 0..1.5, reaching full morning colors at Tod 8.
			RenderSettings.skybox.SetFloat("_Blend", Tod/2-3);
			SkyBoxMaterial2.SetColor("_Tint", Color.Lerp(DuskTint,MorningTint, Tod/2-3));
			RenderSettings.ambientLight=  Color.Lerp(DuskAmbientLight, MorningAmbientLight, Tod/2-3);
			if(!CameraUnderwater._underwater)
					RenderSettings.fogDensity = MorningFogDensity;
			RenderSettings.fogColor	= Color.Lerp(DuskFogColor, MorningFogColor, Tod/2-3);
			
			
		}
		
		else if(Tod > 6 && Tod > 9) {
			RenderSettings.ambientLight =  MiddayAmbientLight;
			
			
			RenderSettings.skybox = SkyBoxMaterial2;
			RenderSettings.skybox.SetFloat("_Blend",1);
			// Tod/2-4 starts at 0.5 at Tod 9 and reaches midday colors at Tod 10.
			SkyBoxMaterial2.SetColor("_Tint",  Color.Lerp(MorningTint, MiddayTint, Tod/2-4));
			RenderSettings.ambientLight=  Color.Lerp(MorningAmbientLight, MiddayAmbientLight,Tod/2-4);
			if(!CameraUnderwater._underwater)
					RenderSettings.fogDensity = MiddayFogDensity;
			RenderSettings.fogColor	= Color.Lerp(MorningFogColor, MiddayFogColor, Tod/2-4);
			
			
		}
		
		
		
		SetLightMaps();
		
		
		
		if(!manual){
			// Storm mode forces ind 40, inside the storm band.
			if(Simulation._mode_storm) ind=40;else ind= _weatherForecastSpeed[_TimeOfDay_Hour];
			
		}
		
		if (ind<33 && ind >=23){
			if (_weather!=1){
				_weather=1;
				Simulation._windZoneCalm.active =true;
				Simulation._windZoneStorm.active =false;
				Color _cloudDomeColor=Cloud_dome.renderer.material.color;
				_cloudDomeColor.a=0;
				Cloud_dome.renderer.material.color=_cloudDomeColor;
				
				wind.audio.volume = 0f;
				wind.audio.Stop ();
				rain.audio.volume = 0f;
				rain.active = false;
				Simulation.RainDrops_inst.enabled = false;
			}
				// Cloud size scales with speed: ind 23 gives 0.034, ind 32 about 0.34.
				float _cloudTime=(ind-22)*0.034f;
				StartCoroutine(LerpClouds(cloud_High.GetComponent<ParticleRenderer>(),_cloudTime));
				StartCoroutine(LerpClouds(cloud_Low.GetComponent<ParticleRenderer>(),_cloudTime));
			
			if(ind>30){
				Color _cloudDomeColor=Cloud_dome.renderer.material.color;
				_cloudDomeColor.a=0.8f;
				Cloud_dome.renderer.material.color=_cloudDomeColor;
			}else{
				Color _cloudDomeColor=Cloud_dome.renderer.material.color;
				_cloudDomeColor.a=0.2f;
				Cloud_dome.renderer.material.color=_cloudDomeColor;
			}
		}
		//Storm wind
		else if(ind>=33){ 
			if (_weather!=2){
				Simulation._windZoneCalm.active =false;
				Simulation._windZoneStorm.active =true;
				_weather=2;
				rain.audio.volume = 0.9f;
				rain.active = true;
				wind.audio.volume = 0.2f;
				wind.audio.Play ();
				// Raindrops on the camera are enabled only with the deferred rendering path.
				if(Simulation._camera_inner.renderingPath ==RenderingPath.DeferredLighting)
					Simulation.RainDrops_inst.enabled = true;
				Color _cloudDomeColor=Cloud_dome.renderer.material.color;
				_cloudDomeColor.a=0.9f;
				Cloud_dome.renderer.material.color=_cloudDomeColor;
				StartCoroutine(LerpClouds(cloud_High.GetComponent<ParticleRenderer>(),0.35f));
				StartCoroutine(LerpClouds(cloud_Low.GetComponent<ParticleRenderer>(),0.35f));
				
				Color _cloudDomeColor2=Cloud_dome.renderer.material.color;
				_cloudDomeColor2.a=0.9f;
				Cloud_dome.renderer.material.color=_cloudDomeColor2;
				// Storm loops only while _weather stays 2. Leaving the storm band ends it once its
				// current wait finishes; one still running is stopped first.
				StopCoroutine("Storm");
				StartCoroutine("Storm",0f);
			}
			
		}
		else{
			if (_weather!=0){
				Simulation._windZoneCalm.active =true;
				Simulation._windZoneStorm.active =false;
				_weather=0;
				Color _cloudDomeColor=Cloud_dome.renderer.material.color;
				_cloudDomeColor.a=0;
				Cloud_dome.renderer.material.color=_cloudDomeColor;
				// A target of 0 hides both cloud renderers.
				StartCoroutine(LerpClouds(cloud_High.GetComponent<ParticleRenderer>(),0));
				StartCoroutine(LerpClouds(cloud_Low.GetComponent<ParticleRenderer>(),0));
				
				Color _cloudDomeColor2=Cloud_dome.renderer.material.color;
				_cloudDomeColor2.a=0;
				Cloud_dome.renderer.material.color=_cloudDomeColor2;
				
				rain.audio.volume = 0f;
				rain.active = false;
				wind.audio.volume = 0f;
				wind.audio.Stop ();
				Simulation.RainDrops_inst.enabled = false;
				
			}
			
		}
		
		yield return new WaitForSeconds(wait);
		}
	}
	
	/// <summary>
	/// nightlight.enabled marks which state is applied. At night the held lightmaps come back; by
	/// day they are copied out and the scene's lightmaps cleared.
	/// </summary>
	public virtual void SetLightMaps (){ 
		if(_TimeOfDay_Hour <5 ||_TimeOfDay_Hour>18){
			if(!nightlight.enabled){
				
				if(lightArray != null)
					LightmapSettings.lightmaps = lightArray;
				nightlight.enabled = true;
			}
			
		}else{
			if(nightlight.enabled){
				LightmapData[] _array=LightmapSettings.lightmaps;
				
				lightArray = new LightmapData[_array.Length];
				for(int i =0;i<_array.Length;i++){
					
					lightArray[i]=_array[i];
				}
				LightmapSettings.lightmaps = new LightmapData[0];
				nightlight.enabled = false;
				
			}
		}
	}
	
	
	/// <summary>
	/// Same switch without the nightlight guard, so it applies whatever the current state.
	/// </summary>
	public virtual void SetLightMapsAtLoad (){ 
		if(_TimeOfDay_Hour <5 ||_TimeOfDay_Hour>18){
				
				if(lightArray != null)
					LightmapSettings.lightmaps = lightArray;
			
		}else{
				LightmapData[] _array=LightmapSettings.lightmaps;
				
				lightArray = new LightmapData[_array.Length];
				for(int i =0;i<_array.Length;i++){
					
					lightArray[i]=_array[i];
				}
				LightmapSettings.lightmaps = new LightmapData[0];
				
		}
	}
	
	
	
	
	
	
	/// <summary>
	/// Steps one frame at a time until within 0.01 of the target. A zero target disables both cloud
	/// renderers, whichever renderer was passed.
	/// </summary>
	public virtual  IEnumerator LerpClouds ( ParticleRenderer cloudType, float maxparticle  ){
		
		
		
		if(maxparticle==0){
			cloud_Low.renderer.enabled=false;
			cloud_High.renderer.enabled=false;		
			yield break;
		}
		
		cloud_Low.renderer.enabled=true;
		cloud_High.renderer.enabled=true;	
		while(Mathf.Abs(cloudType.maxParticleSize-maxparticle)>.01){
			cloudType.maxParticleSize =Mathf.Lerp(cloudType.maxParticleSize,maxparticle, lerpCloudsTime*Time.deltaTime);
			yield return null;		
		}
	}
	
	
	
	
	/// <summary>
	/// Stops every loop started here, Storm included.
	/// </summary>
	public virtual void OnDisable (){
		StopAllCoroutines();
	}
	
	
	/// <summary>
	/// Every 7..17 s, while the weather stays stormy, starts a lightning flash.
	/// </summary>
	public virtual  IEnumerator Storm (){
		while (_weather==2){
			yield return new WaitForSeconds(7+UnityEngine.Random.Range(0f,10f));
			if(_weather==2)
				StartCoroutine(stormEffect());
		}
		
		
	}
	public virtual  IEnumerator stormEffect (){
	
		// One to five flickers; thunder at a random volume 0..1 plays only above water.
		int flickers = UnityEngine.Random.Range(1,6);
		float fadeSpeed = 15;
		if(!CameraUnderwater._underwater){
			float vol = UnityEngine.Random.value;
		
			Simulation.Functions_inst.PlayAudioClip(thunderSound,Simulation._camera.transform.position,vol);
		}
		
		
		for (int i=flickers; i>=1; i--){
			if(i==1){
				fadeSpeed=fadeSpeed/15;
			}
		
			// Early flickers take intensity 1.0 → 0.5 → 1.0 in about 1/15 s. The last runs at
			// speed 1 and fades 1.0 → 0 over a second, until setEnvironment resets the sun.
			for (float t = .5f; t<1.5f; t+=Time.deltaTime*fadeSpeed){
				float lightColor;
		    	if (i != 1)
					lightColor = Mathf.PingPong(t, 0.5f) + 0.5f;  
				else
					lightColor = 1.5f - t; 
					
				sun.intensity = lightColor;
					yield return null;
		    }
		  
		  
		}
	}
	
	/// <summary>
	/// Swaps the material on each direct child of every PortGlasses-tagged object, one object per
	/// frame; the null check skips objects destroyed meanwhile.
	/// </summary>
	public virtual  IEnumerator SetPortNight (){
		LightsOn = true;
		GameObject[] PortGlasses = GameObject.FindGameObjectsWithTag("PortGlasses");
		yield return null;
		for(int j=0;j<PortGlasses.Length;j++){
			if(PortGlasses[j] != null){
				for(int i=0;i<PortGlasses[j].transform.childCount;i++)
					PortGlasses[j].transform.GetChild(i).renderer.material = Night_Material;
			}
			yield return null;
		}
	}
	
	
	
	/// <summary>
	/// Mirror of SetPortNight with the day material, clearing LightsOn first.
	/// </summary>
	public virtual  IEnumerator SetPortDay (){
		LightsOn = false;
		GameObject[] PortGlasses = GameObject.FindGameObjectsWithTag("PortGlasses");
		yield return null;
		for(int j=0;j<PortGlasses.Length;j++){
			if(PortGlasses[j] != null){
				for(int i=0;i<PortGlasses[j].transform.childCount;i++)
					PortGlasses[j].transform.GetChild(i).renderer.material = Day_Material;
			}
			yield return null;
		}
	}
}
