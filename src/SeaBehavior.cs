using UnityEngine;
using System.Collections;//IEnumerator needs this


[System.Serializable]
public class SeaBehavior : MonoBehaviour
{
	public Color waterColorCoast;
	public Color waterColorOpen;
	
	public Color surfaceColorCoast;
	public Color surfaceColorOpen;
	
	public float waterTransparencyCoast=0.005f;
	public float waterTransparencyOpen=0.02f;
	
	public float wavesdepthThreshold=30;
	public float depthThreshold=50;
	
	public float transitionDuration=10;

	
	public int groundHitDistance=-1;
	
	public string simulate="no";

	private float startTime;
	
	private bool opensea;
		
	public virtual void Start ()
	{
		opensea=false;
		// Runs before the menu check so every scene starts with the coast look.
		setCoast();
		
		if(Application.loadedLevelName=="_Menu_SCENE")
			return;//se estoy en el menu termina
		
		// -1 means measure the real depth; any other value is a depth set in the inspector.
		if(groundHitDistance==-1)
			{
			simulate="no";
			StartCoroutine("CalculateDepth",1.5f);
			}
		else
			StartCoroutine("SimulateDepth",1.5f);
	}
	
	
	public virtual IEnumerator CalculateDepth(float waitTime)
	{
		while(true)
			{
		yield return new WaitForSeconds(waitTime);//do this every 1.5 seconds
		
		if(Simulation._boat==null)
			{
			}
		else
			{	
			RaycastHit groundHit = new RaycastHit ();   
			Physics.Raycast (Simulation._boat.transform.position, -Vector3.up, out groundHit);
			
			// A ray that hits nothing leaves distance at 0, so no ground below counts as deep
			// water.
			if(groundHit.distance>wavesdepthThreshold || groundHit.distance==0  || Weather._wind_speed>37)//consideramos costa atodo lo que es menos de 30 y no se sale de los puertos
				{
					Simulation._nearCoast=false;
				}
			else
				Simulation._nearCoast=true;
			
			
			// At night or in strong wind the water goes to open sea whatever the depth.
			if(TimeOfDay._TimeOfDay_Hour<5 || TimeOfDay._TimeOfDay_Hour>19 || Weather._wind_speed>37)//pasa a mar abierto de noche o con vientos
				{
					if(opensea==false)
						{
						opensea=true;//goes open sea
						
						//reset transition time
						startTime=Time.time;
						
						StartCoroutine("goOpenSea",0f);
						}
				}
			else//de día por el día todo es costa
				{
					if(groundHit.distance>depthThreshold || groundHit.distance==0 )
						{
						if(opensea==false)
							{
							opensea=true;//goes open sea
							
							//reset transition time
							startTime=Time.time;
							
							StartCoroutine("goOpenSea",0f);
							}
						}
					else
						{
							if(opensea==true)
							{
							opensea=false;
							
							//reset transition time
							startTime=Time.time;
							
							StartCoroutine("goCoast",0f);
							}	
						}//else coast
						
					
				}//else costa de dia
				
			
			
			}//else boat exists
			
			}//while true
			
		
	}//final corrutina
	
	public virtual void OnDisable()
	{
		StopAllCoroutines();
	}
	
	public virtual IEnumerator goOpenSea(float waitTime)
	{
		while(Ocean.waterColor!=waterColorOpen)
			{
			yield return null;
			
			// The state flipped and the opposite blend has taken over from the current colours.
			if(opensea==false)//si mientras se estaba haciendo el cambio se invierte el estado
				break;//salimos del while
			
			// Grows from 0 and reaches 1 after transitionDuration seconds; Lerp clamps t, so by
			// then the colour equals the target exactly and the loop ends. With 10 s, at 5 s each
			// frame covers half of what remains.
			float ttime=(Time.time-startTime)/transitionDuration;
			
			Ocean.waterDirtyness = Mathf.Lerp(Ocean.waterDirtyness,waterTransparencyOpen,ttime);
			Ocean.waterColor=Color.Lerp (Ocean.waterColor, waterColorOpen, ttime);
			Ocean.surfaceColor=Color.Lerp (Ocean.surfaceColor, surfaceColorOpen, ttime);
			}
	}
		
	public virtual IEnumerator goCoast(float waitTime)
	{
		while(Ocean.waterColor!=waterColorCoast)
			{
			yield return null;
			
			if(opensea==true)//si mientras se estaba haciendo el cambio se invierte el estado
				break;//salimos del while
			
			float ttime=(Time.time-startTime)/transitionDuration;
			
			Ocean.waterDirtyness = Mathf.Lerp(Ocean.waterDirtyness,waterTransparencyCoast,ttime);
			
			Ocean.waterColor=Color.Lerp (Ocean.waterColor, waterColorCoast, ttime);
			
			Ocean.surfaceColor=Color.Lerp (Ocean.surfaceColor, surfaceColorCoast, ttime);
			}
	}
	
	public virtual void setCoast()
	{
		
		Ocean.waterDirtyness=waterTransparencyCoast;
		
		Ocean.waterColor=waterColorCoast;
		
		Ocean.surfaceColor=surfaceColorCoast;	
	}
	
	public virtual IEnumerator SimulateDepth(float waitTime)
	{//simula profundidad con el inspector
		
		while(true)
			{
			// Exactly depthThreshold still counts as coast.
			if(groundHitDistance>depthThreshold)
				{
				simulate="open";//goes open sea
				Simulation._nearCoast=false;	
				
				if(opensea==false)
					{
					opensea=true;//goes open sea
					
					//reset transition time
					startTime=Time.time;
					
					StartCoroutine("goOpenSea",0f);
					}
				
				}
			else
				{
					simulate="coast";
					Simulation._nearCoast=true;
					if(opensea==true)
					{
					opensea=false;//goes coast
					
					//reset transition time
					startTime=Time.time;
					
					StartCoroutine("goCoast",0f);
					}	
				}//else coast
			
			
			// Waits after checking, so the inspector depth applies at once.
			yield return new WaitForSeconds(waitTime);
			}//while true
		
	}//final corrutina
		
	
	
	public virtual float parseColorValues(int incomingColorValue)
	{
		// Maps 0-255 to 0-1, so 51 gives 0.2.
		return incomingColorValue/255f;
	}
	
}
