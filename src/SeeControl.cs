/*
 * Sight trigger for a monster. When the player enters, a sound plays; while the player stays, the
 * monster's Logic runs on every stay callback; when the player leaves, the monster's agent stops.
 * monsterObj must hold a Monster component.
 */
using UnityEngine;

public class SeeControl : MonoBehaviour 
{	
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
			audio.PlayOneShot(music);
		}
	}
	

	void OnTriggerStay(Collider  other){
		if(other.tag == "Player"){
			monster.Logic();
		}
	}
	

	void OnTriggerExit(Collider  other){
		if(other.tag == "Player"){
			monster.agentStop();
		}
	}
}
