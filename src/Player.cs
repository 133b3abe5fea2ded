/*
 * Player character, moved by keyboard axes or joystick events and fighting with two attacks.
 * AtkClick1 hits up to 5 living targets within atkRange1 on an atkCD1 cooldown. AtkClick2 becomes
 * usable once rage, which builds from damage taken, reaches 100; it then hits up to 10 targets
 * within atkRange2 for ten times the damage. Each kill raises attack and max HP and pays gold
 * through GlobalClient. On death the game time is recorded and the game-over UI appears after 3
 * seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Player : Entity 
{

	public float atkRange1=2;
	public float atkRange2=10;
	public float atkCD1=0.5f;
	public float atkCD2=10;
	public int atk1=1;
	public CharacterController controller;
	public GameObject atkParticle1;
	public GameObject atkParticle2;
	public GameObject atkParticalPoint;
	public GameControl gameControl;
	public GameObject hero1;
	public GameObject hero2;
	public GameObject hero3;

	public AudioClip hitEffect;
	public AudioClip hurtEffect;
	public AudioClip coinEffect;
	public AudioClip deadAudioClip;
	
	
	/// <summary>
	/// Remaining cooldown for AtkClick1, counted down in OnUpdate.
	/// </summary>
	private float atkCDTimer1;
	/// <summary>
	/// Target count, range and particle used by the next Atk. Each attack click overwrites them
	/// before attacking.
	/// </summary>
	private float atkNum=1;
	private float atkRange=2;
	/// <summary>
	/// Base attack for both clicks; attackEncry is set to this value, or ten times it, on each
	/// click.
	/// </summary>
	private EncryInt atk1Encry;
	public GameObject atkParticle;

	private Animation anim;
	private List<string> animationNames;
	private List<GameObject> monsterTagList;

	private Text atkTxt;
	private Text hpTxt;
	private Text petsTxt;
	private Text angryTxt;
	private Text goldTxt;
	private Text timeTxt;
	
	private Button atkBtn1;
	private Button atkBtn2;
	private int angryPower=0;
	private EncryInt angryPowerEncry;

	
	protected override void OnStart ()
	{
		base.OnStart();
		atk1Encry=new EncryInt(atk1);
		angryPowerEncry=new EncryInt(angryPower);
		
		anim=GetComponent<Animation>();
		animationNames=GetAnimations();
		monsterTagList=new List<GameObject>();
		
		atkTxt=GameObject.FindGameObjectWithTag("AtkTxt").GetComponent<Text>();
		atkTxt.text=string.Empty+attackEncry.Value;
		hpTxt=GameObject.FindGameObjectWithTag("HPTxt").GetComponent<Text>();
	
		angryTxt=GameObject.FindGameObjectWithTag("AngryTxt").GetComponent<Text>();
		angryTxt.text="0/100";
		goldTxt=GameObject.FindGameObjectWithTag("OwnGoldTxt").GetComponent<Text>();
		goldTxt.text=GlobalClient.GetOwnGoldNum()+"G";
		timeTxt=GameObject.FindGameObjectWithTag("TimeTxt").GetComponent<Text>();
		
		atkBtn1=GameObject.FindGameObjectWithTag("AtkBtn1").GetComponent<Button>();
		atkBtn2=GameObject.FindGameObjectWithTag("AtkBtn2").GetComponent<Button>();
		atkBtn2.enabled=false;

		// Only normalColor is set on the new ColorBlock, so the rage button is shown dark while
		// unusable.
		ColorBlock blocks=new ColorBlock();
		blocks.normalColor=Color.black;
		atkBtn2.colors=blocks;
		
		RefreshHPObj();

		// Each pet object is shown only if GlobalClient reports that pet number as unlocked.
		if(GlobalClient.IsPetUnlock(1)){
			hero1.SetActive(true);
		}
		if(GlobalClient.IsPetUnlock(2)){
			hero2.SetActive(true);
		}
		if(GlobalClient.IsPetUnlock(3)){
			hero3.SetActive(true);
		}
	}
	
	protected override void OnUpdate () 
	{
		base.OnUpdate();
		
		if(curState==State.dead){
			return;
		}

		
		if(Input.GetAxis("Horizontal")!=0){
			// At full tilt the horizontal axis turns the player 0.8 degrees per frame; the turn is
			// not scaled by frame time.
			transform.Rotate(new Vector3(0,Input.GetAxis("Horizontal")*0.8f,0));  
		} 
		if(Input.GetAxis("Vertical")!=0){
			gameObject.transform.position+=gameObject.transform.forward * Input.GetAxis("Vertical") * speed * Time.deltaTime; 
			// Walk is not entered while the attack animation is playing.
			if(!anim.IsPlaying(animationNames[(int)State.atk])){		
				TurnToWalk();
			}
		} 

		if(atkCDTimer1>0){
			atkCDTimer1-=Time.deltaTime;
		}
		
	
		// This runs only once, because TurnToDead sets the dead state and the early return above
		// then skips it on later frames.
		if(HPEncry.Value<=0){
			//玩家死亡
			GlobalClient.resultTime=gameControl.GetGameTime();
			TurnToDead();	
			
			audio.PlayOneShot(deadAudioClip);
			Instantiate(deadParticle,deadParticalPoint.transform.position,transform.rotation);
			
			Invoke("GameOver",3);
			
		}
		
	}

	
	private void GameOver(){
		gameControl.ShowGameoverUI();
	}
	
	private void TransToResultScene(){
		Application.LoadLevel("result");
	}
	
	/// <summary>
	/// Joystick handlers are attached while enabled. They are removed in both OnDisable and
	/// OnDestroy, and removing a handler that is not attached does nothing.
	/// </summary>
	private void OnEnable(){
		EasyJoystick.On_JoystickMove+=On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd+=On_JoystickMoveEnd;
	}
	
	private void OnDisable(){
		EasyJoystick.On_JoystickMove-=On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd-=On_JoystickMoveEnd;
	}
	
	private void OnDestroy(){
		EasyJoystick.On_JoystickMove-=On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd-=On_JoystickMoveEnd;
	}
	
	private void On_JoystickMoveEnd(MovingJoystick move){
		if(IsDead()){
			return;
		}
		
		if(move.joystickName=="MoveJoystick"){
			if(!anim.IsPlaying(animationNames[(int)State.atk])){
				TurnToIdle();
			}
		}
	}
	
	private void On_JoystickMove(MovingJoystick move){
		if(IsDead()){
			return;
		}
		
		if(move.joystickName=="MoveJoystick"){
			if(!anim.IsPlaying(animationNames[(int)State.atk])){
				TurnToWalk();
			}
		}
	}
	
	public void OwnGoldChange(int ownGoldNum){
		goldTxt.text=ownGoldNum+"G";	
	}
	
	
	/// <summary>
	/// Revive: HP becomes twice max HP. For example, max 100 gives 200/100 and a bar scale of 60
	/// instead of 30.
	/// </summary>
	public void Again(){
		HPEncry.Value=maxHPEncry.Value*2;
		RefreshHPObj();
		
		TurnToIdle();
	}

	public void OnHurt(int hurtValue){
		if(curState==State.dead){
			return;
		}
		
		audio.PlayOneShot(hurtEffect);
		
		TurnToHurt();
		HPEncry.Value-=hurtValue;
		
		//怒气值
		angryPowerEncry.Value+=(int)((float)hurtValue/maxHPEncry.Value*100);
		// On reaching 100, rage resets to 0, so any excess is dropped, and the rage button stays
		// armed until AtkClick2 is used.
		if(angryPowerEncry.Value>=100){
			angryPowerEncry.Value=0;
			angryTxt.text="Max!";
			angryTxt.color=Color.red;
			atkBtn2.enabled=true;
			
			atkBtn2.colors=ColorBlock.defaultColorBlock;
		}else{
			angryTxt.text=angryPowerEncry.Value+"/100";
			// The text's red level follows the rage fraction.
			angryTxt.color=new Color(angryPowerEncry.Value/100f,0,0);
		}
				
		RefreshHPObj();
	}
	
	//杀怪奖励，升级
	public void MonsterDead(Monster m){
		
		UpgradePower(m);

		audio.PlayOneShot(coinEffect);
		GlobalClient.ChangeOwnGoldNum(m.GetPrize());
		goldTxt.text=GlobalClient.GetOwnGoldNum()+"G";



	
	}
	
	/// <summary>
	/// Adds each object at most once; PlayerAtkControl calls this when a monster enters its
	/// trigger.
	/// </summary>
	public void AddMonsterTag(GameObject monsterObj){
		if(!monsterTagList.Contains(monsterObj))
			monsterTagList.Add(monsterObj);
	}
	
	public void DelMonsterTag(GameObject monsterObj){
		monsterTagList.Remove(monsterObj);
	}
	
	public void AtkClick1(){
		if(IsDead()){
			return;
		}
		
		if(atkCDTimer1>0){
			return;
		}
		atkCDTimer1=atkCD1;
		
		// These fields feed GetInAtkRangeMonsterObjs and Atk, so they must be set before the call.
		attackEncry.Value=atk1Encry.Value;
		atkRange=atkRange1;
		atkNum=5;
		atkParticle=atkParticle1;
		Atk(GetInAtkRangeMonsterObjs());
		
	}
	
	
	/// <summary>
	/// Availability is controlled only through atkBtn2.enabled, which OnHurt sets when rage fills
	/// and this method clears; there is no cooldown or rage check here.
	/// </summary>
	public void AtkClick2(){
		if(IsDead()){
			return;
		}
		
		atkBtn2.enabled=false;
		ColorBlock blocks=new ColorBlock();
		blocks.normalColor=Color.black;
		atkBtn2.colors=blocks;
		// Rage was reset to 0 when it filled, so this shows what has built up since then.
		angryTxt.text=angryPowerEncry.Value+"/100";
		
		// For example, atk1 4 gives a 40-damage rage attack.
		attackEncry.Value=10*atk1Encry.Value;
		atkRange=atkRange2;
		atkNum=10;
		atkParticle=atkParticle2;
		Atk(GetInAtkRangeMonsterObjs());
		
	}
	
		
	/// <summary>
	/// Collects up to atkNum living targets whose edge-to-edge gap is within atkRange. It scans
	/// "Monster"-tagged objects first and then "monstersWall" ones, each in find order rather than
	/// by distance. Every found object must have a Monster component.
	/// </summary>
	private List <GameObject> GetInAtkRangeMonsterObjs(){
		List<GameObject> monsterObjs=new List<GameObject>();
		float d=99999;
		
		if(monsterObjs.Count<atkNum){
			GameObject[] monsterObjsFound=GameObject.FindGameObjectsWithTag("Monster");
			GameObject[] monsterObjsFound2=GameObject.FindGameObjectsWithTag("monstersWall");
			
			Monster mTmp=null;
			
			foreach(GameObject tmp in monsterObjsFound){
				if(tmp!=null&&monsterObjs.Count<atkNum){
					mTmp=tmp.GetComponent<Monster>();
					d=Vector3.Distance(transform.position,tmp.transform.position)-mTmp.GetRadius()-GetRadius();
					if(d<=atkRange){
						if(!mTmp.IsDead()){
							monsterObjs.Add(tmp);
						}
					}
				}	
			}
			
			foreach(GameObject tmp in monsterObjsFound2){
				if(tmp!=null&&monsterObjs.Count<atkNum){
					mTmp=tmp.GetComponent<Monster>();
					d=Vector3.Distance(transform.position,tmp.transform.position)-mTmp.GetRadius()-GetRadius();
					if(d<=atkRange){
						if(!mTmp.IsDead()){
							monsterObjs.Add(tmp);
						}
					}
				}	
			}
		}
		
		return monsterObjs;
	}

	// 根据 血量 
	protected override void RefreshHPObj ()
	{
		// Bar height is 30 times the HP fraction, clamped to 0 when negative but not capped above.
		// For example, 25/100 gives 7.5.
		hpObj.transform.localScale=new Vector3(hpObj.transform.localScale.x,
 			30* (((float)HPEncry.Value/maxHPEncry.Value>=0)?(float)HPEncry.Value/maxHPEncry.Value:0),
			hpObj.transform.localScale.z);
		
		hpTxt.text=HPEncry.Value+"/"+maxHPEncry.Value;	
	}

	
	/// <summary>
	/// Added attack goes to atk1Encry, the base for both clicks, rather than to attackEncry, which
	/// each click overwrites.
	/// </summary>
	protected override void OnAddAtk(int addValue){
		atk1Encry.Value+=addValue;
		atkTxt.text=string.Empty+atk1Encry.Value;
	}
	
	private  void Atk(List<GameObject> monsterObjs){
		// The attack animation and particle play even when no target is in range.
		TurnToAtk();	
		Instantiate(atkParticle,atkParticalPoint.transform.position,transform.rotation);
		
		foreach(GameObject o in monsterObjs){
			Monster m=o.GetComponent<Monster>();
			if(!m.IsDead()){
				// The hit sound plays once for each living target.
				audio.PlayOneShot(hitEffect);
				m.OnHurt(attackEncry.Value);	
			}	
		}
	}
	
	private void UpgradePower(Monster m){		
		// Kill reward: 10% of the monster's attack and max HP, truncated and clamped to 1..6 and
		// 1..30. For example, a monster with 45 attack and 500 max HP gives +4 attack and +30 max
		// HP.
		int atk1Add=(int)(m.attackEncry.Value*0.1f);
		int maxHPAdd=(int)(m.maxHPEncry.Value*0.1f);
		
		if(maxHPAdd<1){
			maxHPAdd=1;
		}else if(maxHPAdd>30){
			maxHPAdd=30;
		}
		
		if(atk1Add<1){
			atk1Add=1;
		}else if(atk1Add>6){
			atk1Add=6;
		}

		atk1Encry.Value+=atk1Add;
		
		maxHPEncry.Value+=maxHPAdd;
		HPEncry.Value=maxHP;
		
		atkTxt.text=string.Empty+atk1Encry.Value;
		
		RefreshHPObj();
	}

	
	//动画					
	private void TurnToIdle(){
		curState=State.idle;
		ChangeAnimation();
	}
	private void TurnToWalk(){
		curState=State.walk;
		ChangeAnimation();
	}
	private void TurnToHurt(){
		curState=State.hurt;
		ChangeAnimation();
	}
	private void TurnToAtk(){
		curState=State.atk;
		ChangeAnimation();
	}
	private void TurnToDead(){
		curState=State.dead;
		ChangeAnimation();
	}
	
	/// <summary>
	/// animationNames is indexed by the State value, so the Animation component's clips must be
	/// ordered to match the State enum.
	/// </summary>
	private void ChangeAnimation(){	
		anim.CrossFade(animationNames[(int)curState],0.01f);
	}
	
	private List<string> GetAnimations(){
		List<string> tmp=new List<string>();
		foreach (AnimationState state in gameObject.animation){
			tmp.Add(state.name);
		}
		return tmp;
	}
}
