/*
 * Sight trigger for a monster: when the player leaves the volume it stops the monster's agent,
 * while enter and stay do nothing. monsterObj must hold a Monster component.
 */
using UnityEngine;

public class MonsterSeeControl : MonoBehaviour {

	
	public AudioClip music;	
	public 	GameObject monsterObj;
	
	private Monster monster;
	
	
	void Start () 
	{
		monster=monsterObj.GetComponent<Monster>();
	}
	
	void Update () 
	{		
	}
	
	void OnTriggerEnter(Collider  other){
		if(other.tag == "Player"){
		}
	}
	
	
	void OnTriggerStay(Collider  other){
		if(other.tag == "Player"){
		}
	}
	
	void OnTriggerExit(Collider  other){
		if(other.tag == "Player"){
			monster.agentStop();
		}
	}
}
