/*
 * Drives a character's animations from input. Start puts Crash on layer 1 and three head-turn
 * clips on additive layer 10 at full weight. Update scrubs the left and right turns from the
 * Horizontal axis and loops taxiboatTurn forward or backward by steering direction.
 */
using System;
using UnityEngine;

[Serializable]
public class TestAnimHero : MonoBehaviour
{
	private AnimationState leanLeft;

	private AnimationState leanRight;

	private AnimationState leanBack;

	public virtual void Start()
	{
		this.animation["Crash"].layer = 1;
		this.leanLeft = this.animation["turnheadL"];
		this.leanRight = this.animation["turnheadR"];
		this.leanBack = this.animation["turnheadB"];
		this.leanLeft.layer = 10;
		this.leanRight.layer = 10;
		this.leanBack.layer = 10;
		this.leanLeft.blendMode = AnimationBlendMode.Additive;
		this.leanRight.blendMode = AnimationBlendMode.Additive;
		this.leanBack.blendMode = AnimationBlendMode.Additive;
		this.leanRight.enabled = true;
		this.leanLeft.enabled = true;
		this.leanBack.enabled = true;
		this.leanRight.weight = 1f;
		this.leanLeft.weight = 1f;
		this.leanBack.weight = 1f;
	}

	public virtual void Update()
	{
		if (Input.GetKeyDown("5"))
		{
			this.animation.CrossFade("Crash");
		}
		float axis = Input.GetAxis("Horizontal");
		// Normalized time is overwritten every frame, so the pose follows the axis: at 0.5,
		// turnheadR sits at 0.5 and turnheadL at -0.5.
		this.leanLeft.normalizedTime = 0f - axis;
		this.leanRight.normalizedTime = axis;
		if (axis > 0f)
		{
			this.animation["taxiboatTurn"].wrapMode = WrapMode.Loop;
			this.animation["taxiboatTurn"].speed = 1f;
			this.animation.CrossFade("taxiboatTurn");
		}
		else
		{
			if (axis < 0f)
			{
				this.animation["taxiboatTurn"].wrapMode = WrapMode.Loop;
				this.animation["taxiboatTurn"].speed = -1f;
				this.animation.CrossFade("taxiboatTurn");
			}
			else
			{
				// With no steering, the clip is set to play once instead of looping.
				this.animation["taxiboatTurn"].wrapMode = WrapMode.Once;
				this.animation.CrossFade("taxiboatTurn");
			}
		}
	}

	public virtual void Main()
	{
	}
}
