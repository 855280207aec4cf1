/*
 * Moves and steers a swimming object from input on each physics step. The vertical axis pitches
 * and the horizontal axis rolls, and the roll angle sets rightleftsoft, which drives the yaw on
 * the next step. Holding the left mouse button raises the static speed toward speed_max. Releasing
 * it lets speed fall toward speed_neutral. Swim_groundtrigger.triggered is reset on enable and
 * disable; while it is 1, forward motion and pseudo gravity stop, and the height eases toward -3.
 */
using UnityEngine;

[System.Serializable]
public class Swim : MonoBehaviour {

	
	public int crashforce;
	int rotationx;
	float rotationy;
	float rotationz;
	float positionx;
	float positiony;
	float positionz;
	public float pseudogravitation = -0.05f;
	public float rightleftsoft;
	public float rightleftsoftabs;
	public float divesalto;
	public float diveblocker;
	static public float speed;
	public float speed_neutral;
	public float speed_min = -20;
	public float speed_max = 80;
	public float rotate_up = 25;
	public float rotate_down = 40;
	public float rotate_leftright = 40;
	public float accelerate = 10f;
	public float smoothTime = 2f;
	
	void OnEnable () {
	
		Swim_groundtrigger.triggered = 0;
		
	}

	void OnDisable () {
	
		Swim_groundtrigger.triggered = 0;
		
	}
	 
	 void FixedUpdate(){
	
		// Euler x is truncated to an int in 0..360, so a slight upward pitch reads as a value near
		// 360, not a negative one.
		rotationx = (int)transform.eulerAngles.x;
		rotationy = transform.eulerAngles.y;
		rotationz = transform.eulerAngles.z;
		positionx = transform.position.x;
		positiony = transform.position.y;
		positionz = transform.position.z;
		
		// Rotation around the x axis		
		if (Input.GetAxis("Vertical") <= 0){
			transform.Rotate(Input.GetAxis("Vertical") * Time.deltaTime * rotate_up,0,0);
		}
		if (Input.GetAxis("Vertical") > 0){
			// Pitching down is allowed only below 60 or above 100 degrees, which stops the nose
			// short of straight down.
			if (rotationx < 60 || rotationx > 100){
				transform.Rotate(Input.GetAxis("Vertical") * Time.deltaTime * rotate_down,0,0);
			}
		}
		//rotation around y axis
		transform.Rotate(0,Time.deltaTime * rotate_leftright * rightleftsoft,0,Space.World);
		
		//rotation around the z axis		
		transform.Rotate(0,0,Time.deltaTime * 100 * (1-rightleftsoftabs - diveblocker) * Input.GetAxis("Horizontal") * -1);
		
		//smoothing the z rotation when turning left & right
		if (Input.GetAxis("Horizontal") <= 0 && rotationz > 0 && rotationz < 90){
				// Roll between 0 and 90 gives a negative yaw rate; for example, z=45 gives -0.99.
				rightleftsoft = rotationz*2.2f/100*-1;
			}
		if (Input.GetAxis("Horizontal") >= 0 && rotationz > 270){
				// 7.92 is 360*2.2/100, so this equals (360-z)*2.2/100; for example, z=330 gives
				// 0.66. The result is then clamped to ±1, and values within ±0.01 become 0.
				rightleftsoft = 7.92f - rotationz*2.2f/100;
			}
		if (rightleftsoft > 1){
				rightleftsoft = 1;
			}
		if (rightleftsoft < -1){
				rightleftsoft = -1;
			}
		if (rightleftsoft <=-0.01f || rightleftsoft >= 0.01f){	
		}else{
				rightleftsoft = 0;
		}
		rightleftsoftabs = Mathf.Abs(rightleftsoft);
			
		//Make Camera Rotation match the directional rotation
		if (rotationz < 180 && Input.GetAxis("Horizontal") > 0){
			transform.Rotate(0,0,rightleftsoft * Time.deltaTime * 30);
		}
		if (rotationz > 180 && Input.GetAxis("Horizontal") < 0){
			transform.Rotate(0,0,rightleftsoft * Time.deltaTime * 30);
		}
		
	
		
		//autorotating the z rotation to 0
		if (Input.GetButton("Horizontal") == false){
			if (rotationz < 135){
				transform.Rotate(0,0,rightleftsoftabs * Time.deltaTime * -20);
			}
			if (rotationz > 225){
				transform.Rotate(0,0,rightleftsoftabs * Time.deltaTime * 20);
			}
		}
		if (Input.GetButton("Vertical") == false){
				
			if (rotationx > 0 && rotationx <180){
				transform.Rotate(Time.deltaTime * -25,0,0);
			}
			if (rotationx > 0 && rotationx > 180){
				transform.Rotate(Time.deltaTime * 25,0,0);
			}
			if (rotationx < 0){
				rotationx = 0;
			}
		}		
		
		//acceleration & deceleration & neutral acceleration
		if (Input.GetMouseButton(0) == false && speed > speed_neutral){
			// The decay runs only while speed is above speed_neutral, so the last step can end
			// slightly below it.
			speed = speed - Time.deltaTime * accelerate;
			if (speed < 0){
				speed = 0;
			}
		}
		if (Input.GetMouseButton(0) && speed < speed_max){
			speed = speed + Time.deltaTime * accelerate;
			
			if (speed > speed_max){
				speed = speed_max;
			}
		}
		
		float relspeed;
		// At speed 80 with a 0.02 s step, the object moves 80/20*0.02 = 0.08 units.
		relspeed = speed/20*Time.deltaTime;
		
		//Distance movement if nothing is hit
		if (Swim_groundtrigger.triggered == 1){
			// relspeed is already computed, so the contact step still moves forward; only later
			// steps stop.
			speed = 0;
		}
		transform.Translate(Vector3.forward * relspeed);
			
		//pseudo gravity
		if (speed <=speed_neutral && Input.GetMouseButton(0) == false){
			if (Swim_groundtrigger.triggered == 0){
				transform.Translate(0,pseudogravitation * Time.deltaTime,0);
			}
		}
		
		
		//Lower Ground snap
		// lerp from a to b
		if (positiony > -3){
		// Eases y toward -3 whenever the height read at the start of the step was above -3.
		float lerp_y = Mathf.Lerp(transform.position.y, -3, Time.smoothDeltaTime * smoothTime);
		Vector3 lerpposition = transform.position;
		lerpposition.y = lerp_y;
		transform.position = lerpposition;
		}
	}

	
}

/// <summary>
/// Sets a static flag true on trigger enter and false on trigger exit, and clears it on enable.
/// </summary>
[System.Serializable]
public class Swim_Bounds : MonoBehaviour {
	
static public bool bounds_reached;

	void OnEnable () {
		bounds_reached = false;
	}

	void OnTriggerEnter(Collider hit) {
        bounds_reached = true;
    }
    void OnTriggerExit(Collider hit) {
        bounds_reached = false;
    }
		
}
