using UnityEngine;
using System.Collections;

/// <summary>
/// Drives the tack flip, mast rotation and sail mesh state of one boat from static flags shared
/// with Navigate.
/// </summary>
[System.Serializable]
/// <summary>
/// Sail boat.
/// </summary>
public class Sailboat : MonoBehaviour{
	/// <summary>
	/// The tuck.
	/// </summary>
	public static int _tuck;
	/// <summary>
	/// The _sails state.
	/// </summary>
	public static int _sailsState;
	/// <summary>
	/// The tr.
	/// </summary>
	private Transform tr;
	/// <summary>
	/// The sails turn.
	/// </summary>
	private float sails_turn;
	/// <summary>
	/// The _mainsail.
	/// </summary>
	private Transform _mainsail;
	/// <summary>
	/// The sailBACK.
	/// </summary>
	private Transform sailBACK;
	/// <summary>
	/// The sailFRONT.
	/// </summary>
	private Transform sailFRONT;
	/// <summary>
	/// The front sail.
	/// </summary>
	private SailsMorpher frontSail;
	/// <summary>
	/// The back sail.
	/// </summary>
	private SailsMorpher backSail;
	/// <summary>
	/// The front sail_ pos.
	/// </summary>
	private float frontSail_Pos = 0.013833f;
	/// <summary>
	/// The back sail_ pos.
	/// </summary>
	private float backSail_Pos = 1.803622f;
	/// <summary>
	/// The sails down_snd.
	/// </summary>
	private AudioSource sailsDown_snd;
	/// <summary>
	/// Raises the enable event.
	/// </summary>
	public void OnEnable(){
		// State is reset on every enable, so the next adjust_sails call always replays the
		// matching sail animation.
		_sailsState = 0;
		sails_turn = 0;
		tr = transform;
		// Find returns null for a missing child, and GetComponent on it throws before any of the
		// null checks below run.
		sailsDown_snd = transform.Find("Audio - SailsDown").GetComponent<AudioSource>();
		_mainsail = transform.Find("MainSail").transform;

		if(_mainsail == null)
			Debug.Log("_mainsail not found");
		
		sailBACK = transform.Find("MainSail/BackSail").transform;

		if(sailBACK == null)
			Debug.Log("sailBACK not found");

		sailFRONT = transform.Find("FrontSail").transform;
		
		if(sailFRONT == null)
			Debug.Log("sailFRONT not found");
		
		frontSail = sailFRONT.gameObject.GetComponent<SailsMorpher>();
		backSail = sailBACK.gameObject.GetComponent<SailsMorpher>();

		// A boat enabled mid-tack starts its sails already flipping toward the side Navigate
		// reports.
		if(Navigate._boat_animation == 1)
			StartCoroutine(revertSails(-1));
		
		if(Navigate._boat_animation == 2)
			StartCoroutine(revertSails(1));
	}
	/// <summary>
	/// Update this instance.
	/// </summary>
	public void Update(){
		// Every nonzero frame starts a coroutine; perform_tuck clears _tuck before its first
		// yield, so only one flip starts per request.
		if(_tuck != 0)
			StartCoroutine(perform_tuck());

		turn_mast();
	}
	/// <summary>
	/// Reverts the sails.
	/// </summary>
	/// <returns>The sails.</returns>
	/// <param name="dir">Dir.</param>
	public IEnumerator revertSails(object dir){
		// Each flag stays true until its sail reaches the target z scale, so the loop ends only
		// when both sails have arrived.
		bool fr_flag = true;
		bool bk_flag = true;
		
		while(fr_flag || bk_flag){
			// dir is boxed, so only an int 1 or -1 matches; any other value leaves both flags true
			// and the loop yields forever without moving.
			if(object.Equals(dir, 1)){
				// Flipping the sign of the z scale mirrors the sail to the other tack, passing
				// through zero thickness on the way.
				if(sailFRONT.localScale.z < frontSail_Pos)
					sailFRONT.localScale = new Vector3(sailFRONT.localScale.x,
                                                 sailFRONT.localScale.y,
                                                 sailFRONT.localScale.z + 0.07f * Time.deltaTime);
				else
					fr_flag = false;
				
				// The back sail moves at 3 units a second against 0.07 for the front, so both
				// cover their own span in a similar time: 2 x 1.803622 / 3 is about 1.2 s, and 2 x
				// 0.013833 / 0.07 is about 0.4 s.
				if(sailBACK.localScale.z < backSail_Pos)
					sailBACK.localScale = new Vector3(sailBACK.localScale.x,
                                                sailBACK.localScale.y,
                                                sailBACK.localScale.z + 3 * Time.deltaTime);
				else
					bk_flag = false;
			}else{
				if(object.Equals(dir, -1)){
					if(sailFRONT.localScale.z > -frontSail_Pos)
						sailFRONT.localScale = new Vector3(sailFRONT.localScale.x,
                                                     sailFRONT.localScale.y,
                                                     sailFRONT.localScale.z - 0.07f * Time.deltaTime);
					else
						fr_flag = false;
					
					if(sailBACK.localScale.z > -backSail_Pos)
						sailBACK.localScale = new Vector3(sailBACK.localScale.x,
                                                    sailBACK.localScale.y,
                                                    sailBACK.localScale.z - 3 * Time.deltaTime);
					else
						bk_flag = false;
				}
			}
			yield return null;
		}
	}
	/// <summary>
	/// Turns the mast.
	/// </summary>
	public void turn_mast(){
		// The mast eases toward the target at 6 degrees a second instead of jumping.
		if(sails_turn > Navigate._new_sails_turn){
			sails_turn -= 6 * Time.deltaTime;
			// 270 is the rest yaw of the main sail, and sails_turn is an offset from it.
			_mainsail.localRotation = Quaternion.Euler(0, 270 + sails_turn, 0);
		}
		
		if(sails_turn < Navigate._new_sails_turn){
			sails_turn += 6 * Time.deltaTime;
			_mainsail.localRotation = Quaternion.Euler(0, 270 + sails_turn, 0);
		}
		
		// Snapping within 0.2 degrees keeps a step of 6 x deltaTime from overshooting the target
		// and hunting back and forth.
		if(Mathf.Abs((sails_turn - Navigate._new_sails_turn)) <= 0.2f)
			sails_turn = Navigate._new_sails_turn;
	}
	/// <summary>
	/// Performs the tuck.
	/// </summary>
	/// <returns>The tuck.</returns>
	public IEnumerator perform_tuck(){
		// _tuck is cleared before the yield so Update starts no second flip while this one runs.
		if(_tuck == 1){
			_tuck = 0;
			yield return StartCoroutine(revertSails(-1));
			// The animation side is set only after the flip finishes, so adjust_sails switches to
			// the sailing shape once the sails have crossed.
			Navigate._boat_animation = 1;
			yield break;
		}
		
		if(_tuck == -1){
			_tuck = 0;
			yield return StartCoroutine(revertSails(1));
			Navigate._boat_animation = 2;
		}
	}
	/// <summary>
	/// Adjust the sails.
	/// </summary>
	public void adjust_sails(){
		// An inactive object cannot run coroutines, so the morph requests are skipped.
		if(!frontSail.gameObject.active)
			return;

		// _sailsState records the last animation started, so each case starts it only once instead
		// of every call.
		if(Navigate._boat_animation == 10 && _sailsState != 1){  /** Sails down **/
			sailsDown_snd.Play();
			frontSail.StartCoroutine(frontSail.Animate("SailsDown"));
			backSail.StartCoroutine(backSail.Animate("SailsDown"));
			_sailsState = 1;
		}else{
			if(Navigate._boat_animation == 11 && _sailsState != 8){ /** Sails up **/
				sailsDown_snd.Play();
				frontSail.StartCoroutine(frontSail.Animate("SailsUp"));
				backSail.StartCoroutine(backSail.Animate("SailsUp"));
				_sailsState = 8;
			}else{
				if(Navigate._boat_animation == 0 && _sailsState != 2){ /** Sails in irons **/
					frontSail.StartCoroutine(frontSail.Animate("InIronsF"));
					backSail.StartCoroutine(backSail.Animate("InIronsB"));
					_sailsState = 2;
				}else{
					if((Navigate._boat_animation == 1 || Navigate._boat_animation == 2) && _sailsState != 3){ /** Sails **/
						frontSail.StartCoroutine(frontSail.Animate("Sails"));
						backSail.StartCoroutine(backSail.Animate("Sails"));
						_sailsState = 3;
					}
				}
			}
		}
	}
}
