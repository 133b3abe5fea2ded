/*
 * On attack, spawns atkParticle at this object's position and rotation and tweens it over 0.2
 * seconds to where the Player-tagged object stands at that moment.
 */
using UnityEngine;


[RequireComponent (typeof (Animator))]
[RequireComponent (typeof (Animation))]
public class AnimCtl_MCard : AnimCtl_Base
{
	public GameObject atkParticle;
	private Player player;

	public override void TurnToIdle ()
	{

	}

	public override void TurnToWalk ()
	{

	}
	
	public override void TurnToAtk ()
	{
		// The player is looked up only on the first attack and then reused.
		if(player == null)
		{
			player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        }
        GameObject go = (GameObject)GameObject.Instantiate(atkParticle, transform.position, transform.rotation);
		iTween.MoveTo(go, player.transform.position, 0.2f);
    }
	
	public override void TurnToHurt ()
	{
	}

	public override void TurnToDead ()
	{
	}
}
