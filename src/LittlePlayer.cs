/*
 * Drives a pet that fights beside the player. At start it takes 5% of the player's attack, HP and
 * max HP, each at least 1. On each Logic tick it attacks the first living monster within atkRange
 * or, with none in range, steers its nav agent toward the nearest living monster. Every strike
 * also costs the pet 1 HP through its own OnHurt, so its starting HP limits how long it lasts.
 */
using UnityEngine;
using System.Collections.Generic;


// 宠物
public class LittlePlayer :AIEntity {

	public GameObject atkParticle;
	public GameObject atkParticalPoint;

	protected override void OnStart () 
	{
		base.OnStart();
		
		Player p=GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
		// Example: player attack 30 gives 1.5, which truncates to 1; player attack 15 gives 0.75,
		// which truncates to 0 and is raised to 1 below.
		attackEncry.Value=(int)(p.attackEncry.Value*0.05f);
		HPEncry.Value=(int)(p.HPEncry.Value*0.05f);
		maxHPEncry.Value=(int)(p.maxHPEncry.Value*0.05f);
		if(attackEncry.Value==0){
			attackEncry.Value=1;
		}
		// When HP truncates to zero, both HP and max HP are set to 1, keeping the two values
		// consistent.
		if(HPEncry.Value==0){
			HPEncry.Value=1;
			maxHPEncry.Value=1;
		}
	}
	
	protected override void OnUpdate () 
	{
        base.OnUpdate();
	}
	
	
	
	public override void Logic(){
		base.Logic();
		
		// No new decision is taken while the pet is dead, being hurt or in the middle of an
		// attack.
		if(curState==State.dead||curState==State.hurt||curState==State.atk){
			return;
		}
		
		
		List<GameObject> monsterObjs=GetInAtkRangeMonsterObjs();
		if(monsterObjs.Count>0){
			Atk(monsterObjs);
		}else{		
			AgentMoveToNearestMonster();
		}
	}

	private List <GameObject> GetInAtkRangeMonsterObjs(){
		List<GameObject> monsterObjs=new List<GameObject>();
		float d=99999;
		GameObject[] monsterObjsFound=GameObject.FindGameObjectsWithTag("Monster");
		foreach(GameObject tmp in monsterObjsFound){
			// Only one target is kept: the first living monster within range in find order, not
			// the nearest.
			if(monsterObjs.Count<1){
				d=Vector3.Distance(transform.position,tmp.transform.position);
				if(d<=atkRange&&!tmp.GetComponent<Monster>().IsDead()){
					monsterObjs.Add(tmp);
				}
			}
			
		}
		return monsterObjs;
	}
	
	
	private void AgentMoveToNearestMonster(){
		if(IsAtking()||curState==State.dead||agent==null){
			return;
		}
		
		// A pet with zero speed never moves.
		if(speed==0){
			return;
		}
		
		float d=99999;
		
		GameObject NearestMonsterObj=null;
		GameObject[] monsterObjsFound=GameObject.FindGameObjectsWithTag("Monster");
		// Dead monsters are skipped, and the strictly smaller distance wins, so on a tie the
		// earlier object in find order is kept.
		foreach(GameObject tmp in monsterObjsFound){
			if(!tmp.GetComponent<Monster>().IsDead()){
				float tmpD=Vector3.Distance(transform.position,tmp.transform.position);
				if(tmpD<d){
					d=tmpD;
					NearestMonsterObj=tmp;
				}	
			}	
		}
		
		if(NearestMonsterObj!=null){
			agent.SetDestination(NearestMonsterObj.transform.position);
			TurnToWalk();
			isOrdering=true;
		}
	}

	
	protected void Atk(List<GameObject> monsterObjs){
		if(monsterObjs==null)return;
		
		foreach(GameObject o in monsterObjs){
			Monster m=o.GetComponent<Monster>();
			if(!m.IsDead()){
				Atk();

				m.OnHurt(attack,false);
				// Each strike hurts the pet by 1 with isPlayerHurt false.
				OnHurt(1,false);
			}
					
			
		}
	}
	
	/// <summary>
	/// Declared without override, so it runs only when called through a LittlePlayer reference.
	/// After the base handling it marks the pet dead once HP is 0 or less.
	/// </summary>
	public  void OnHurt(int hurtValue,bool isPlayerHurt=true){
		base.OnHurt(hurtValue,isPlayerHurt);
		
		if(curState==State.dead){
			return;
		}

		if(HPEncry.Value<=0){
			//宠物死亡
			TurnToDead();
		}
	}
}
