/*
 * Periodically auto-attacks monsters around this object. Every atkCD seconds it gathers up to
 * atkNum living "Monster"-tagged objects within atkRange, sends a particle toward each, and deals
 * damage scaled by the player's atk1. While atkParticle is unassigned the timer does not run and
 * no attack happens.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroAtkControl : MonoBehaviour 
{
	public float atkRange=20;
	public float atkNum=1;
	public float atk=1;
	public GameObject atkParticle;
	public float atkCD=0.75f;

	private Player player;
	private float timeCounter;
	
	void Start () 
	{
		player=GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
	}
	
	void Update () 
	{	
		if(atkParticle==null)return;
		
		// The counter is refilled before attacking, so the first attack fires on the first frame.
		// Later attacks fire every atkCD seconds, even when nothing is in range.
		if(timeCounter<=0){
			timeCounter=atkCD;
			Atk(GetInAtkRangeMonsterObjs());
		}else{
			timeCounter-=Time.deltaTime;
		}
	}
	
	private List<GameObject> GetInAtkRangeMonsterObjs(){
		List<GameObject> monsterObjs=new List<GameObject>();
		float d=99999;
		
		if(monsterObjs.Count<atkNum){
			GameObject[] monsterObjsFound=GameObject.FindGameObjectsWithTag("Monster");
			foreach(GameObject tmp in monsterObjsFound){
				// Targets are taken in the order FindGameObjectsWithTag returns them, not nearest
				// first, and adding stops once atkNum are held.
				if(monsterObjs.Count<atkNum){
				
					// Distance is measured centre to centre, with no body radius subtracted.
					d=Vector3.Distance(transform.position,tmp.transform.position);
					if(d<=atkRange){
						if(!tmp.GetComponent<Monster>().IsDead()){
							monsterObjs.Add(tmp);
						}
					}
				}
				
			}
		}
		
		return monsterObjs;
	}
	
	private void Atk(List<GameObject> monsterObjs){
		if(monsterObjs==null)return;
		
		// Damage is atk times the player's atk1, truncated, with a floor of 1. For example, atk
		// 0.3 and atk1 2 give 0.6, which truncates to 0 and is raised to 1.
		int value=(int)(atk*player.atk1);
		if(value==0){
			value=1;
		}
		
		foreach(GameObject o in monsterObjs){
			Monster m=o.GetComponent<Monster>();
			if(!m.IsDead()){	
				GameObject particleObj=(GameObject)Instantiate(atkParticle,transform.position,transform.rotation);	
				// The particle travels to the target over one second, but the damage below is
				// applied immediately, not on arrival.
				iTween.MoveTo(particleObj,o.transform.position,1);
				
				m.OnHurt(value,false);
			}
					
			
		}
	}
}
