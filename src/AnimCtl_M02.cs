/*
 * Uses the same clip switching as AnimCtl_H01: every TurnTo cross-fades in 0.01 seconds to the
 * animationNames entry at its State index, so TurnToHurt plays the third clip, index 2.
 */
using UnityEngine;


[RequireComponent (typeof (Animator))]
[RequireComponent (typeof (Animation))]
public class AnimCtl_M02 : AnimCtl_Base
{
	public override void TurnToIdle ()
	{
		animation.CrossFade (animationNames [(int)State.idle], 0.01f);
	}
	
	public override void TurnToWalk ()
	{
		animation.CrossFade (animationNames [(int)State.walk], 0.01f);
	}
	
	public override void TurnToAtk ()
	{
		animation.CrossFade (animationNames [(int)State.atk], 0.01f);
    }
	
	public override void TurnToHurt ()
	{
		animation.CrossFade (animationNames [(int)State.hurt], 0.01f);
	}
	
	public override void TurnToDead ()
	{
		animation.CrossFade (animationNames [(int)State.dead], 0.01f);
	}
}
