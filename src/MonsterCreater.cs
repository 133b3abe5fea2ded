/*
 * Spawns monsters: after startDelay it clones monsterObj every CDTime seconds and plays a sound,
 * then destroys itself once maxNum clones exist. Both times are divided by GlobalClient.dif at
 * start, so a larger value spawns sooner and more often. Each clone receives one UpgradePower call
 * per earlier spawn, so the clone at index n starts n levels up.
 */
using UnityEngine;

public class MonsterCreater : MonoBehaviour 
{
	public GameObject monsterObj;
	//组合怪生成时间差
	public float CDTime=20;
	public int createrNumPerTime=2;
	public int maxNum=20;
	public float startDelay;
	public AudioClip music;
	
	[SerializeField]
	private int _ttt=0;
	public int ttt{
		get{
			return _ttt+520;
		}set{
			_ttt=value;
		}
	}
	
	private float timeCounter;
	private float startDelayTimeCounter=0;
	
	private int createNum=0;
	
	void Start () 
	{
		CDTime/=GlobalClient.dif;
		startDelay/=GlobalClient.dif;
	}
	
	void Update () 
	{	
		if(createNum>=maxNum){
			Destroy(gameObject);
			return;
		}
		
		if(startDelayTimeCounter<startDelay){
			startDelayTimeCounter+=Time.deltaTime;
			return;
		}
		
		// timeCounter starts at 0, so the first clone appears as soon as the delay has passed.
		if(timeCounter<=0){
			timeCounter=CDTime;
			
			GameObject go=(GameObject)Instantiate(monsterObj,transform.position,transform.rotation);
			go.SetActive(true);
			Monster m=go.GetComponent<Monster>();
				//组合怪物每下一波变强
				for(int i=0;i<createNum;i++){
					m.UpgradePower();
				}
			createNum++;
			
			
			audio.PlayOneShot(music);
		}else{
			timeCounter-=Time.deltaTime;
		}
	}
}
