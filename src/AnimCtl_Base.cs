/*
 * Caches the legacy Animation component and its clip names on Start, and subclasses override the
 * empty TurnTo methods to switch the character's state.
 */
using UnityEngine;
using System.Collections.Generic;


[RequireComponent (typeof (Animator))]
public class AnimCtl_Base : MonoBehaviour
{
	public Animator anim;

	/// <summary>
	/// Subclasses use these values as indices into animationNames, so the clips must be listed in
	/// this order: idle 0, walk 1, hurt 2, dead 3, atk 4.
	/// </summary>
	protected enum State
	{
		idle,
		walk,
		hurt,
		dead,
		atk,
	}
	
	protected Animation animation;
	protected List<string> animationNames;

	void Start ()
	{
		animation = GetComponent<Animation> ();
		animationNames = GetAnimations ();
    }

	public virtual void TurnToIdle ()
	{

	}

	public virtual void TurnToWalk()
	{

	}

	public virtual void TurnToAtk()
	{

	}

	public virtual void TurnToHurt()
	{
		
	}

	public virtual void TurnToDead()
	{
		
	}
	
	protected List<string> GetAnimations ()
	{
		List<string> ret = new List<string> ();

		if (gameObject == null || gameObject.animation == null) {
			return ret;
		}

		foreach (AnimationState s in gameObject.animation) {
			ret.Add (s.name);
		}

		return ret;
	}
}
