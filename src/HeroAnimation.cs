/*
 * Drives the hero's animations from horizontal input. Start reads the stand and drive clip names
 * from the boat's MoveBoat component and sets up two additive head-turn states. Each frame, Update
 * scrubs those states by the input, plays the drive clip forward or backward by the input's sign,
 * and cross-fades to "Crash" while the HUD's collideOn is set.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class HeroAnimation : MonoBehaviour
{
	private float lean;
	private AnimationState leanLeft;
	private AnimationState leanRight;
	private string stand_anim;
	private string drive_anim;
	private bool collided;

    public void Start () {
    	stand_anim = Simulation._boat.GetComponent<MoveBoat>().heroAnimStand;
    	drive_anim = Simulation._boat.GetComponent<MoveBoat>().heroAnimDrive;
    	collided = Simulation.HUDTop_inst.collideOn;
    	if ((object)collided == null) Debug.Log("Collided not found");
    	
		// Layer 1 outranks the default layer 0 that the drive and stand clips play on.
		animation["Crash"].layer = 1;
		leanLeft = animation["turnheadL"];
		leanRight = animation["turnheadR"];

		leanLeft.layer = 20; 
		leanRight.layer = 20; 
		
		leanLeft.blendMode = AnimationBlendMode.Additive;
		leanRight.blendMode = AnimationBlendMode.Additive;
		
		leanRight.enabled = true;
		leanLeft.enabled = true;
		leanRight.weight = 1f;
		leanLeft.weight = 1f;
	}

    public void Update () {
        float leanToSet = Input.GetAxis("Horizontal");
		if (Simulation.HUDTop_inst.collideOn) animation.CrossFade("Crash");
		// Input runs from -1 to 1. For example, 0.5 holds turnheadR at half its length and gives
		// turnheadL -0.5.
		leanLeft.normalizedTime = -leanToSet;
		leanRight.normalizedTime = leanToSet;
		if (leanToSet>0) {
			animation[drive_anim].speed = 1f;
			animation.CrossFade(drive_anim);
		} else if (leanToSet<0) {
			animation[drive_anim].speed = -1f;
			animation.CrossFade(drive_anim);
		} else {
			animation.CrossFade(stand_anim);
		}
    }
}
