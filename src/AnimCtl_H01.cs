/*
 * Plays the legacy Animation clip for each state by cross-fading over 0.01 seconds to the clip
 * whose index in animationNames equals the State value; for example, TurnToAtk uses index 4, the
 * fifth clip.
 */
using UnityEngine;


[RequireComponent (typeof (Animator))]
[RequireComponent (typeof (Animation))]
public class AnimCtl_H01 : AnimCtl_Base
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
