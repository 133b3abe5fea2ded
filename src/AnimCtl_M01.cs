/*
 * Drives an Animator through float parameters instead of clips: each TurnTo sets its own parameter
 * and clears some of the others, and clawAttack is set to -1 everywhere except TurnToAtk.
 */
using UnityEngine;


[RequireComponent (typeof (Animator))]
public class AnimCtl_M01 : AnimCtl_Base
{


	public override void TurnToIdle ()
	{
		anim.SetFloat ("idle", 1);
		anim.SetFloat ("walk", 0);
		anim.SetFloat ("run", 0);
        anim.SetFloat("clawAttack", -1);
    }
	
	public override void TurnToWalk ()
	{
		anim.SetFloat ("run", 0);
		anim.SetFloat ("idle", 0);
		anim.SetFloat ("walk", 1);
        anim.SetFloat("clawAttack", -1);
        anim.SetFloat("get_hit", -1);
	}
	
	public override void TurnToAtk ()
	{
        anim.SetFloat("clawAttack", 1);
	}
	
	public override void TurnToHurt ()
	{
		// get_hit stays at 0.1 until TurnToWalk sets it back to -1.
		anim.SetFloat ("get_hit", 0.1f);
        anim.SetFloat("clawAttack", -1);
    }
	
	public override void TurnToDead ()
	{
		anim.SetFloat ("death", 1);
        anim.SetFloat("clawAttack", -1);
    }
}
