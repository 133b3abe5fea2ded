/*
 * Base of the player and of every AI character: the inspector values, the attack and HP kept as
 * EncryInt from Awake on, the current state, and the Start and Update hooks that subclasses override.
 */
using UnityEngine;


public class Entity : MonoBehaviour
{
	/// <summary>
	/// Player indexes its clip list with these values, in AnimCtl_Base's order: idle 0, walk 1,
	/// hurt 2, dead 3, atk 4.
	/// </summary>
	protected enum State
	{
		idle,
		walk,
		hurt,
		dead,
		atk,
	}

	public float speed = 5;
	public int startAttack = 1;
	public int startMaxHP = 10;
	public int defence;
	public int level = 1;
	public float radius = 1;
	public GameObject hpObj;
	public GameObject deadParticle;
	public GameObject deadParticalPoint;

	public EncryInt attackEncry;
	public EncryInt HPEncry;
	public EncryInt maxHPEncry;

	protected State curState;
	private float curRadius;

	public int attack
	{
		get { return attackEncry.Value; }
	}

	public int maxHP
	{
		get { return maxHPEncry.Value; }
	}

	void Awake ()
	{
		attackEncry = new EncryInt (startAttack);
		HPEncry = new EncryInt (startMaxHP);
		maxHPEncry = new EncryInt (startMaxHP);
		ResetRadius ();
	}

	void Start ()
	{
		OnStart ();
	}

	void Update ()
	{
		OnUpdate ();
	}

	protected virtual void OnStart ()
	{
	}

	protected virtual void OnUpdate ()
	{
	}

	public bool IsDead ()
	{
		return curState == State.dead;
	}

	public float GetRadius ()
	{
		return curRadius;
	}

	public void ResetRadius ()
	{
		curRadius = radius * transform.localScale.x;
	}

	// The bar's x scale is the share of HP left.
	protected virtual void RefreshHPObj ()
	{
		float share = (float)HPEncry.Value / maxHPEncry.Value;
		hpObj.transform.localScale = new Vector3 (share > 0 ? share : 0, hpObj.transform.localScale.y, hpObj.transform.localScale.z);
	}

	protected virtual void OnAddAtk (int addValue)
	{
		attackEncry.Value += addValue;
	}
}
