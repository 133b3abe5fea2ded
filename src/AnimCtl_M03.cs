/*
 * Overrides every state change with an empty body, so calls on this controller leave its animation
 * untouched.
 */
using UnityEngine;


[RequireComponent (typeof (Animator))]
[RequireComponent (typeof (Animation))]
public class AnimCtl_M03 : AnimCtl_Base
{
	public override void TurnToIdle ()
	{

	}

	public override void TurnToWalk ()
	{

	}
	
	public override void TurnToAtk ()
	{

    }
	
	public override void TurnToHurt ()
	{
	}
	
	public override void TurnToDead ()
	{
	}
}
