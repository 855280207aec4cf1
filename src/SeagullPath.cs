using UnityEngine;

public class SeagullPath : MonoBehaviour {
	//Arrays for waypoints and sounds that we can use to populate the object from the inspector
	public Transform[] waypoints;
	public AudioClip[] sounds = new AudioClip[0];
	
	//Variable for how close the object needs to be to the waypoint before it starts to fly towards the next one
	public float waypointRadius = 3;
	
	// The amount of damping to apply to the headings of the object for smooth turning	
	public float damping = 0.1f;
	
	//The speed at which the object translates towards it's target
	public float speed = 1.2f;
	
	private Vector3 currentHeading;
	private Vector3 targetHeading;
	private int targetwaypoint;
	private Transform xform;
	
	//Distance from the boat beyond which the object is removed
	private float visibleDistance = 300;
	public Renderer visibilityRenderer;
	
	public void Start() {
		//Cache the object's transform to improve performance
		xform = transform;
		
		//Start with the heading the object is currently facing
		currentHeading=xform.forward;
		
		//If there are no waypoints, print a debug message and disable this script
		if (waypoints.Length <= 0) {
			Debug.Log("No waypoints on "+name);
			this.enabled = false;
		}
		
		//Set the first waypoint at the first entry in the array, which is index 0
		targetwaypoint = 0;
	}
	
	public void Update(){
		// Runs only on every 300th frame, about every five seconds at 60 fps. The call plays
		// before the distance check, so a gull about to be removed still calls once.
		if(Time.frameCount%300 == 0) {
			if(sounds.Length > 0)
				AudioSource.PlayClipAtPoint(sounds[Random.Range(0,sounds.Length)], xform.position, 0.9f);
			
			// Gulls tagged MissionItem are never removed, however far from the boat they are.
			if(tag == "MissionItem") return;
			
			if(Simulation._boat == null) return;
			
			// Each removal lowers Seagulls.countSpawns by exactly one before the objects go.
			if(Vector3.Distance(xform.position, Simulation._boat.transform.position) > visibleDistance) {
				Seagulls.countSpawns--;
				// The parent object is destroyed as well, so the gull leaves together with its
				// container.
				Destroy(transform.parent.gameObject);
				Destroy(gameObject);
				Destroy(this);
			}
		}
		
		// While the renderer is seen by no camera the gull stays still, but the sound and removal
		// check above keep running.
		if (!visibilityRenderer.isVisible) return;
		
		//Move the object forwards along it's current heading
		xform.position+=xform.forward.normalized*Time.deltaTime*speed;
			
		//Rotate the heading of the object towards it's new target
		xform.LookAt(xform.position+currentHeading);
		
		//The target heading points at the current waypoint's position
		targetHeading = waypoints[targetwaypoint].position-xform.position;
		
		//Rotate the current heading of the object towards it's target heading based on the damping and the change in time
		currentHeading = Vector3.Lerp(currentHeading, targetHeading, damping * Time.deltaTime);
		
		//Is the target close enough to be considered hit?
		if(Vector3.Distance(xform.position, waypoints[targetwaypoint].position) < waypointRadius) {
			// Wrapping to index 0 makes the flight loop the waypoints endlessly.
			targetwaypoint++;
			if(targetwaypoint >= waypoints.Length)
				targetwaypoint = 0;
		}
		
		
	}
	
	//This function just draws paths in the editor
	public void OnDrawGizmos() {
		
		//Choose the color of the gizmos drawn
		Gizmos.color = Color.red;
		
		// Lines join only consecutive waypoints, so the drawn path has no segment from the last
		// waypoint back to the first, although the flight loops.
		for(int i = 0; i < waypoints.Length; i ++){
			//Where is this waypoint from the array?
			Vector3 position = waypoints[i].position;
			
			//If we are not at the first waypoint draw a line joining it to the last waypoint
			if(i > 0) {
				Vector3 previous = waypoints[i-1].position;
				Gizmos.DrawLine(previous, position);
			}
		}
		
	}
}
