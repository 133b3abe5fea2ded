/*
 * Base of the monsters and pets: attack range and cooldown, the navigation agent, the labels, and
 * the state changes, which also drive the object's AnimCtl_Base component. Update ends an attack
 * after atkCD and a hurt after hurtTime, forgets the hits after a pause, then runs Logic while the
 * entity lives. OnHurt lowers HP only: the subclasses decide on death.
 */
using UnityEngine;
using UnityEngine.UI;


public class AIEntity : Entity
{
	public float atkRange = 2;
	public float atkCD = 1;
	public float maxScale = 2;
	public RateType enumRate;
	public Text nameTxt;
	public Text rateTxt;
	public Text hpTxt;

	protected NavMeshAgent agent;
	protected bool isOrdering;
	protected int atkCount;
	protected float upgradeScale;
	protected int onHurtCount;
	protected float onhurtTimeCounter;

	private const float hurtTime = 0.3f;
	private const float onHurtForgetTime = 2;
	private float stateTimeCounter;

	protected override void OnStart ()
	{
		agent = GetComponent<NavMeshAgent> ();
	}

	protected override void OnUpdate ()
	{
		stateTimeCounter += Time.deltaTime;
		if ((curState == State.atk && stateTimeCounter >= atkCD) || (curState == State.hurt && stateTimeCounter >= hurtTime)) {
			TurnToIdle ();
		}

		onhurtTimeCounter += Time.deltaTime;
		if (onhurtTimeCounter >= onHurtForgetTime) {
			onHurtCount = 0;
		}

		if (!IsDead ()) {
			Logic ();
		}
	}

	public virtual void Logic ()
	{
	}

	public bool IsAtking ()
	{
		return curState == State.atk;
	}

	public void Atk ()
	{
		TurnToAtk ();
		atkCount++;
	}

	public void OnHurt (int hurtValue, bool isPlayerHurt = true)
	{
		if (IsDead ()) {
			return;
		}

		HPEncry.Value -= hurtValue;
		RefreshHPObj ();
		TurnToHurt ();
	}

	public void agentStop ()
	{
		if (agent != null) {
			agent.Stop ();
		}
		isOrdering = false;

		if (!IsDead ()) {
			TurnToIdle ();
		}
	}

	protected void TurnToIdle ()
	{
		ChangeState (State.idle).TurnToIdle ();
	}

	protected void TurnToWalk ()
	{
		ChangeState (State.walk).TurnToWalk ();
	}

	protected void TurnToAtk ()
	{
		ChangeState (State.atk).TurnToAtk ();
	}

	protected void TurnToHurt ()
	{
		ChangeState (State.hurt).TurnToHurt ();
	}

	protected void TurnToDead ()
	{
		ChangeState (State.dead).TurnToDead ();
		if (agent != null) {
			agent.Stop ();
		}
	}

	private AnimCtl_Base ChangeState (State state)
	{
		curState = state;
		stateTimeCounter = 0;
		return GetComponent<AnimCtl_Base> ();
	}
}
