/*
 * Damages and shakes the player when the boat stays inside this trigger. While a collider tagged
 * Boat remains inside, every tenth frame plays a break sound and applies damage. Every physics
 * step it also raises the boat's first wave frequency to 4 and starts a camera shake. On exit the
 * frequency drops to 2.5 and another shake starts. The MoveBoat component is cached in OnEnable
 * from the simulation's boat.
 */
using System.Collections;
[System.Serializable]
public class spotLight_RadarEffectOnly :  UnityEngine.MonoBehaviour {
	public UnityEngine.AudioClip break1sound;
	public UnityEngine.AudioClip break2sound;
	
	private MoveBoat mvBoat;

	public spotLight_RadarEffectOnly () {
	}

	public void OnEnable () {
		mvBoat = Simulation._boat.GetComponent<MoveBoat>();	
	}
	
	public void OnTriggerStay (UnityEngine.Collider hit) {
		if(hit.gameObject.tag == "Boat"){		
			
			// At 60 frames per second this fires about six times a second.
			if(UnityEngine.Time.frameCount % 10 == 0){
				// The sound is placed at a whole-number x offset of -3 to 3 in the camera's local
				// space.
				CollisionSound( UnityEngine.Random.value,Simulation._camera.transform.TransformPoint(  UnityEngine.Random.Range(-3,4) ,0,0) );
				Simulation._player_damage = Simulation.Functions_inst.playerDamage(3);
			}
			
			mvBoat.waveFreq1 = 4;
			// A new shake starts on every stay step, so several shakes can run at once.
			StartCoroutine( ShakeCamera( 0.001f) );
		}		
	}
	
	public void OnTriggerExit (UnityEngine.Collider hit) {
		if(hit.gameObject.tag == "Boat"){
			mvBoat.waveFreq1 = 2.5f;
			StartCoroutine( ShakeCamera( 0.001f) );
		}
	}
	
	public void CollisionSound (float rand, UnityEngine.Vector3 position) {
		Simulation._collision_snd.transform.position = position;
		UnityEngine.AudioSource sndComponent = Simulation._collision_snd.GetComponent<UnityEngine.AudioSource>();
		
		// A sound that is already playing is never interrupted.
		if(sndComponent.isPlaying)
			return;
		
		if(rand < 0.5f)
			sndComponent.clip = break1sound;
		else
			sndComponent.clip = break2sound;
		
		sndComponent.Play();		
	}
	
	public System.Collections.IEnumerator ShakeCamera (float magnitude) {

        UnityEngine.Transform cam = UnityEngine.Camera.main.transform;
        float shakeInt = 15.0f;
        float _xx; 		float _yy; 		float _zz;
        while (shakeInt > 0.01f)
        {
            // The shake decays in proportion to its own size each frame, so it never reaches zero;
            // it ends below 0.01. It starts at 15, so the offsets begin near 0.015.
            shakeInt -= 10 * shakeInt * UnityEngine.Time.deltaTime;
            // Nudges the quaternion components directly, with offsets proportional to magnitude
            // times shakeInt.
            _xx = cam.rotation.x + UnityEngine.Random.Range(-magnitude * shakeInt, magnitude * shakeInt);
            UnityEngine.Quaternion _quat = cam.rotation;
            _quat.x = _xx;
            cam.rotation = _quat;

            _yy = cam.rotation.y + UnityEngine.Random.Range(-magnitude * shakeInt, magnitude * shakeInt);
            _quat = cam.rotation;
            _quat.y = _yy;
            cam.rotation = _quat;

            _zz = cam.rotation.z + UnityEngine.Random.Range(-magnitude * shakeInt, magnitude * shakeInt);
            _quat = cam.rotation;
            _quat.z = _zz;
            cam.rotation = _quat;            

            yield return null;
        }		
		
	}
}
