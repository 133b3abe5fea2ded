/*
 * At start, begins an endless iTween ping-pong rotation of 360 degrees about the y axis.
 */
using UnityEngine;

public class RotateSelf : MonoBehaviour 
{
	void Start () 
	{
		iTween.RotateBy(gameObject, iTween.Hash("y",360,
			"looptype",iTween.LoopType.pingPong,
			"time",30f,"speed",3));
	}
	
	void Update () 
	{		
	}
}
