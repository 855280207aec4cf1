using UnityEngine;

[System.Serializable]
public class ThrottleHandler : MonoBehaviour{
	
	private float throttle_moveRate=30f;
	private float throttle_releaseRate=30f;
	static public float steerIndicator;
	private AudioSource motor_snd; 
	private Transform thisTransform;
	private float speed_factor;
	
	public void OnEnable(){
		// Every enable starts the lever at neutral.
		thisTransform = transform;//read the current throttle rotation angle
		thisTransform.localEulerAngles = new Vector3(
			thisTransform.localEulerAngles.x,
			thisTransform.localEulerAngles.y,
			0);//set angle to 0	
		
		if(Simulation._boat != null){
			speed_factor = Simulation._boat.GetComponent<MoveBoat>().b_speed_factor;
		}else{
			speed_factor = 1;//if no boat assigned to the player - the target speed should be standard
		}
		
	}
	
	public void Update(){
	
		if (Simulation._player_damage < 0){
		//check if player release both buttons - and steer to neutral
		if (Input.GetButtonDown("Neutral Speed")){
			Simulation._target_speed = 0;
			steerIndicator = 0;
			thisTransform.localEulerAngles = new Vector3(
				thisTransform.localEulerAngles.x,
				thisTransform.localEulerAngles.y,
				0);//set angle to 0	
			
			
		}else{
			//Target speed depending on throttle angle
			if (Simulation._boat_type == 1){ //cause amphibian is slower :(
				// Boat type 1 reaches at most 60% of _max_speed and skips speed_factor.
				Simulation._target_speed = Simulation._max_speed * 0.6f * steerIndicator/50;
			}else{
				Simulation._target_speed = Simulation._max_speed * steerIndicator/50*speed_factor;
			}
			
	
			if (Input.GetAxis("Vertical") < 0 && steerIndicator > -50){
				
				throttle_down(); 
				
			}else  if (Input.GetAxis("Vertical") > 0 && steerIndicator <  50){
	
				 throttle_up();
	
			}else{
				 throttle_release();
			}
			
		}
		}else{
		//release If player is dead
		Simulation._target_speed = 0;
			 throttle_release();
		}
	
	}
	
	
	
	public virtual void throttle_up(){
		thisTransform.Rotate(Vector3.forward * throttle_moveRate * Time.deltaTime);
		
		 // Local z wraps to about 360 once the lever goes below zero, so angles over 100 are read
		 // as negative: 330 means -30.
		 if (thisTransform.localEulerAngles.z > 100){
			 steerIndicator = thisTransform.localEulerAngles.z - 360;
		 }else{
			// Pushing forward stops at 50 degrees.
			if (thisTransform.localEulerAngles.z >= 50){
				thisTransform.localEulerAngles = new Vector3(
					thisTransform.localEulerAngles.x,
					thisTransform.localEulerAngles.y,
					50);
			}
			steerIndicator = thisTransform.localEulerAngles.z;
			}
	
	}
	
	public virtual void throttle_down(){
		thisTransform.Rotate(-Vector3.forward * throttle_moveRate * Time.deltaTime);
		
		if (thisTransform.localEulerAngles.z > 100){
			// Pulling back stops at 310, which is -50.
			if (thisTransform.localEulerAngles.z <= 310){
				thisTransform.localEulerAngles = new Vector3(
					thisTransform.localEulerAngles.x,
					thisTransform.localEulerAngles.y,
					310);
			}
			steerIndicator = thisTransform.localEulerAngles.z - 360;
		}else {
			steerIndicator = thisTransform.localEulerAngles.z;
		}
		

	}
	
	
	
	
	public virtual void throttle_release(){//release the throttle if player does not steer
			// Released, the lever only returns to neutral when already within 2 degrees of it;
			// otherwise it stays put.
			if (steerIndicator < 2 && steerIndicator > -2){
			Simulation._target_speed = 0;
			steerIndicator = 0;
			thisTransform.localEulerAngles = new Vector3(
				thisTransform.localEulerAngles.x,
				thisTransform.localEulerAngles.y,
				0);//set angle to 0	
			}
	
	}
	
	
	
}
