/*
 * Enemy AI that chases and hits the player. At start it reads its prize, rate label and colour
 * from attributes on its enumRate value, scales its size bar and fills its name, rate and HP
 * labels. Each Logic tick it attacks when the gap between its edge and the player's is within
 * atkRange widened by upgradeScale; otherwise it walks toward the player. Once atkCount reaches
 * level*2 it upgrades itself. At 0 HP or less it dies and sends MonsterDead to the player.
 */
using UnityEngine;
using System.ComponentModel;


public class Monster : AIEntity
{
	public GameObject sizeObj;
	
	private Player player;
	
	private int prize=1;
	
	protected override void OnStart () 
	{
		base.OnStart();
		 
		player=GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();

		// Every enumRate value must carry a PrizeAttribute, because attributes[0] is read without
		// a check.
		System.Reflection.FieldInfo fi=enumRate.GetType().GetField(enumRate.ToString());
		object[] attributes=fi.GetCustomAttributes(typeof(PrizeAttribute),true);
		prize=((PrizeAttribute)attributes[0]).prize;
		
		refreshSizeObj();
		
		RefreshMonsterMsg();
	}
	
	protected override void OnUpdate () 
	{		
		// Once the player is dead, the monster halts its agent and skips all base updates.
		if(player!=null&&player.IsDead()){
			if(agent!=null){
				agent.Stop();
			}
			return;
		}
		
		base.OnUpdate();
	}
		
	public int GetPrize(){
		return prize;
	}


	protected override void RefreshHPObj(){
		base.RefreshHPObj();
		
		RefreshMonsterMsg();
	}

	private void refreshSizeObj(){
		// Only the y scale changes: it is multiplied by a tenth of this monster's x scale. For
		// example, x scale 10 leaves it unchanged and 20 doubles it. Each call multiplies again.
		sizeObj.transform.localScale=new Vector3(
			sizeObj.transform.localScale.x,
			sizeObj.transform.localScale.y*(transform.localScale.x*0.1f),
			sizeObj.transform.localScale.z);
	}
	
	private void RefreshMonsterMsg(){
		// The enumRate value also needs a DescriptionAttribute and a TColorAttribute. The
		// description is shown in brackets and the colour tints the rate label.
		System.Reflection.FieldInfo fi=enumRate.GetType().GetField(enumRate.ToString());
		object[] attributes=fi.GetCustomAttributes(typeof(DescriptionAttribute),true);
		string enumDescription=((DescriptionAttribute)attributes[0]).Description;
		nameTxt.text=name+" Lv"+level;
		rateTxt.text="("+enumDescription+")";
		hpTxt.text="HP "+HPEncry.Value+"/"+maxHPEncry.Value
			+"  Atk "+attackEncry.Value
			+" Def "+defence;
		
		attributes=fi.GetCustomAttributes(typeof(TColorAttribute),true);
		TColorAttribute t=(TColorAttribute)attributes[0];
		rateTxt.color=new Color(t.r,t.g,t.b);
	}
	
	//根据等级提升怪物战斗力
	public void UpgradePower(){
		if(IsDead()){
			return;
		}
		
		// Attack and max HP grow by 20% per upgrade, truncated, and HP is refilled. For example,
		// attack 5 becomes 6, while attack 4 stays 4 because 4.8 truncates.
		attackEncry.Value=(int)(attackEncry.Value*1.2f);
		maxHPEncry.Value=(int)(maxHPEncry.Value*1.2f);
		
		HPEncry.Value=maxHPEncry.Value;
		
		level++;
	
		float tmp;
		// Size grows 10% per upgrade only while below maxScale, and upgradeScale accumulates the x
		// gain. For example, scale 10 becoming 11 adds 1, which doubles the reach used in Logic.
		if(transform.localScale.x<maxScale){
			tmp=transform.localScale.x;
			transform.localScale*=1.1f;
			upgradeScale+=(transform.localScale.x-tmp);
		}
		
		RefreshHPObj();
		
		ResetRadius();
	}
	
	public override void Logic(){
		if(curState==State.dead||curState==State.hurt||curState==State.atk){
			return;
		}
		
		// This is the gap between the two bodies' edges: centre distance minus both radii.
		float d=Vector3.Distance(transform.position,player.transform.position)
			-player.GetRadius()-GetRadius();
		if(d<=atkRange*(1+upgradeScale)){
			if(player.IsDead()){
				agentStop();
				return;
			}
			
			if(curState==State.walk){
				agentStop();
			}
			
			Atk();
		}else{
			agentMoveToPlayer();

		}	
	}

	/// <summary>
	/// Message handler reached through SendMessage. Only an idle monster reacts, by walking to the
	/// player.
	/// </summary>
	public void MonsterOnHurt(string msg){
		if(curState!=State.idle){
			return;
		}
		
		agentMoveToPlayer();
	}

	public void OnHurt(int hurtValue,bool isPlayerHurt=true){
		base.OnHurt(hurtValue,isPlayerHurt);
		
		if(curState==State.dead){
			return;
		}
		
		// Player hits count toward a knockback, and onhurtTimeCounter is zeroed on each one. On
		// the fourth counted hit the monster is pushed 20 units along the player's facing over
		// half a second.
		if(isPlayerHurt){
			//击飞
			onHurtCount++;
			onhurtTimeCounter=0;
			if(onHurtCount>=4){
				onHurtCount=0;
				iTween.MoveTo(gameObject,transform.position+player.transform.forward*20,0.5f);
			}
		}
		RefreshMonsterMsg();
		
		
		if(HPEncry.Value<=0){
			TurnToDead();
			
			GameObject playerGo=GameObject.FindGameObjectWithTag("Player");
			if(playerGo!=null){
				playerGo.SendMessage("MonsterDead",this);
			}
		}
		
		// No distance filter is applied here: every other living, non-attacking "Monster"-tagged
		// object in the scene is sent MonsterOnHurt.
		if(tag!="Monster"){
			//如果是蜘蛛网，会使附近怪物反击
			GameObject[] monsterObjs=GameObject.FindGameObjectsWithTag("Monster");
			for(int i=0;i<monsterObjs.Length;i++){
				if(monsterObjs[i]!=null&&!monsterObjs[i].Equals(gameObject)){
					Monster m=monsterObjs[i].GetComponent<Monster>();
					if(!m.IsDead()&&!m.IsAtking()){
						monsterObjs[i].SendMessage("MonsterOnHurt","msg");
					}
				}
			}
		}
		
	}
	
	public void Atk(){
		
		if(IsAtking()){
			return;
		}

		// The player is damaged when the attack starts, before base.Atk runs. A call made while
		// already attacking returns before dealing damage.
		player.OnHurt(attackEncry.Value);
		
		
		// At level 1 an upgrade needs 2 counted attacks. The counter is reset only when an upgrade
		// actually happens.
		if(atkCount>=level*2){
			if(transform.localScale.x<maxScale){
				atkCount=0;
				UpgradePower();
			}
		}
		
		base.Atk();
	}
	
	public void agentMoveToPlayer(){

		if(IsAtking()||curState==State.dead||agent==null){
			return;
		}
		
		if(speed==0){
			return;
		}

		if(agent!=null){
			agent.SetDestination(player.transform.position);
		}
		
		TurnToWalk();
		isOrdering=true;
	}	
}
