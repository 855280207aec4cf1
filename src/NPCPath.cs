/*
 * Drives an NPC boat along a waypoint route while the player's boat is inside this trigger. On
 * entry, unless a blocking simulation mode is on, and only if the player is within colliderRadius,
 * it spawns a random NPC boat prefab as a child. It then starts moveNPCBoat, which steers this
 * object, and the child with it, toward successive waypoints. On exit or at the end of the route,
 * savePosition moves the object to a stored waypoint so the next entry resumes from there, and the
 * spawned boat is destroyed.
 */
using UnityEngine;
using System.Collections;

public class NPCPath : MonoBehaviour {
    public Transform[] waypoints;
    public float waypointRadius = 3;      
    public float damping = 0.6f;    
    public bool loop;                
    public float speed = 1.2f;         
    public bool faceHeading = true;
    public int colliderRadius = 380;
	public int waypointPosition = 0;
    
    private GameObject boatPrefab;
    private Vector3 currentHeading;    
    private Vector3 targetHeading;
    private int targetwaypoint; 
    
    void OnTriggerEnter(Collider hit)
    {

        if (hit.gameObject.layer == LayerMask.NameToLayer("MyBoat"))
        {
		    if (Simulation._mode_rescue) return;
            if (Simulation._mode_storm) return;
            if (Simulation._mode_dive) return;
            if (Simulation._mode_preview) return;
			if (Simulation._mode_photo) return;
			if (Simulation._mode_pirate) return;
            
            if (Vector3.Distance(Simulation._boat.transform.position, this.transform.position) < colliderRadius)
            {
                // Both indices are drawn over the full array length, since the int overload of
                // Random.Range excludes its upper bound.
                int N = UnityEngine.Random.Range(0, Simulation._npcPrefabs.Length);
                boatPrefab = Instantiate(Resources.Load("NPCBoats/" + Simulation._npcPrefabs[N]), this.transform.position, this.transform.rotation) as GameObject;
                setNPCBoat(boatPrefab, UnityEngine.Random.Range(0, Simulation._npcSkippers.Length));
                StartCoroutine("moveNPCBoat", 0.0f);
            }
			else
			{
				print ( Vector3.Distance(Simulation._boat.transform.position, this.transform.position) );
			}
        }
    }

    void OnTriggerExit(Collider hit)
    {	
		if (hit.gameObject.layer != LayerMask.NameToLayer("MyBoat")) return;      
		StopAllCoroutines();
		 savePosition();
		DestroyImmediate(boatPrefab);
		boatPrefab = null;
    }

    #region setNPCBoat
    IEnumerator moveNPCBoat(float waittime)
    {	     
      	Transform tr = transform;
        currentHeading = tr.forward;
        // The route resumes at the waypoint after the saved one; for example, a saved position of
        // 2 heads for waypoint 3.
        targetwaypoint = waypointPosition + 1;
        while (true)
        {
            if (Simulation._mode_preview || Simulation._mode_pirate)
            {
                break;
            }

            // The heading is normalized, so the object travels speed units per second, 1.2 by
            // default, whatever the heading's length.
            transform.position = this.transform.position + currentHeading.normalized * Time.smoothDeltaTime * speed;
            if (faceHeading) transform.LookAt(this.transform.position + currentHeading);
            
            targetHeading = waypoints[targetwaypoint].position - transform.position;
            // currentHeading turns gradually: each frame it moves damping * deltaTime of the way
            // toward the target, about 0.012 at 0.6 and 50 frames per second.
            currentHeading = Vector3.Lerp(currentHeading, targetHeading, damping * Time.deltaTime);

            if (Vector3.Distance(transform.position, waypoints[targetwaypoint].position) < waypointRadius)
            {
                targetwaypoint++;

                // Passing the last waypoint wraps to 0; without loop, the boat's sound and
                // particles are stopped and the route ends.
                if (targetwaypoint >= waypoints.Length)
                {
                    targetwaypoint = 0;
                    if (!loop)
                    {				
                        stopNPCBoat(boatPrefab);
                        break;
                    }
                }
            }

            yield return null;
        }
		
		savePosition();
       
        // In preview or pirate mode the route is dropped: this component is disabled and the boat
        // destroyed.
        if (Simulation._mode_preview || Simulation._mode_pirate)
        {
            GetComponent<NPCPath>().enabled = false;

            DestroyImmediate(boatPrefab);
            boatPrefab = null;
        }
		
		
    }
	
	public void savePosition()
	{
      this.gameObject.collider.enabled = false;
		// The saved index is the current target, except that the last index maps to 0; with five
		// waypoints, a target of 4 saves 0 and a target of 2 saves 2.
		if(targetwaypoint == waypoints.Length-1)
			waypointPosition = 0;
		else
			waypointPosition = targetwaypoint;
			
		this.transform.position = waypoints[waypointPosition].position;
		this.gameObject.collider.enabled = true;
	}
	
	public  void setNPCBoat(GameObject _npcboat, int skipper)
    {
        _npcboat.transform.parent = transform;
        _npcboat.rigidbody.useGravity = false;
        _npcboat.rigidbody.mass = 10f;
        _npcboat.rigidbody.drag = 0;
        _npcboat.rigidbody.interpolation = RigidbodyInterpolation.None;

        Transform Label = _npcboat.transform.Find("Label");

        if(Label != null)
        {
            var skipperTex = Resources.Load("skippers/A" + Simulation._npcSkippers[skipper]) as Texture2D;
            Label.gameObject.renderer.material.SetTexture("_MainTex", skipperTex);
        }

        // BobbingBoat is disabled and BoyancyNPC enabled for the boat while it is driven along the
        // route.
        _npcboat.GetComponent<BobbingBoat>().enabled = false;
        _npcboat.GetComponent<BoyancyNPC>().enabled = true;
        _npcboat.GetComponent<AudioSource>().Play();
        _npcboat.GetComponentInChildren<ParticleEmitter>().emit = true;
    }

    public  void stopNPCBoat(GameObject _npcboat)
    {
        _npcboat.GetComponent<AudioSource>().Stop();
        _npcboat.GetComponentInChildren<ParticleEmitter>().emit = false;

        Transform frontsail = _npcboat.transform.Find("FrontSail");
        if (frontsail != null)
        {
            frontsail.renderer.enabled = false;
            // Once FrontSail is found, MainSail/BackSail is looked up without a check, so both
            // must be present.
            _npcboat.transform.Find("MainSail/BackSail").renderer.enabled = false;
        }
    }
    #endregion
	
    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;        
        // Lines join consecutive waypoints only; no segment closes the loop from the last waypoint
        // back to the first.
        for (int i = 0; i < waypoints.Length; i++)
        {
            Vector3 point = waypoints[i].position;

            if (i > 0)
            {
                Vector3 previous = waypoints[i - 1].position;
                Gizmos.DrawLine(previous, point);
            }
        }
    }
}
