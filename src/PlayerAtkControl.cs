/*
 * Keeps the player's monster list in step with this trigger volume. Objects tagged "Monster" are
 * added on enter and removed on exit, and stay does nothing. playerObj must hold a Player
 * component.
 */
using UnityEngine;

public class PlayerAtkControl : MonoBehaviour 
{	
	public AudioClip music;	
	public 	GameObject playerObj;
	
	private Player player;
	
	
	void Start () 
	{
		player=playerObj.GetComponent<Player>();
	}
	
	void Update () 
	{		
		
	}
	
	void OnTriggerEnter(Collider  other){
		if(other.tag == "Monster"){
			player.AddMonsterTag(other.gameObject);
		}
	}
	
	void OnTriggerStay(Collider  other){
		if(other.tag == "Monster"){
		}
	}
	
	void OnTriggerExit(Collider  other){
		if(other.tag == "Monster"){			
			player.DelMonsterTag(other.gameObject);
		}
	}
}
