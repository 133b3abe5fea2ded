/*
 * Shows a chat bubble in alternating spans. Every changeChatSpanTime seconds it toggles the
 * canvas, and each time it shows the bubble it picks a random line from chats. The bubble is
 * therefore hidden for one span and visible for the next.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class RandomTalk : MonoBehaviour 
{
	
	public GameObject canvas;
	public Text chatTxt;
	public float changeChatSpanTime=20;
	
	private float timeCounter;
	private bool isShow;

	public List<string> chats=new List<string>();

	
	
	void Start () 
	{
		
	}
	
	void Update () 
	{		
		if(timeCounter<changeChatSpanTime){
			timeCounter+=Time.deltaTime;
			return;
		}
		
		timeCounter=0;
		
		if(!isShow){			
			isShow=true;
			// With int bounds, Random.Range excludes the upper bound, so any index from 0 to
			// Count-1 can be chosen; chats must hold at least one line.
			chatTxt.text=chats[ Random.Range(0,chats.Count)];
			canvas.SetActive(true);
		}else{			
			isShow=false;
			canvas.SetActive(false);
		}

		
	}
	
}
