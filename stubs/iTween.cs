/*
 * Stand-in for the iTween tweening library: MoveTo and RotateBy, each a component that the frame
 * moves or turns its object by, over the time given.
 */
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum LoopType
	{
		none,
		pingPong,
	}

	private bool isMove;
	private Vector3 from;
	private Vector3 by;
	private float time;
	private float elapsed;
	private LoopType loopType;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable hash = new Hashtable ();
		for (int i = 0; i < args.Length; i += 2) {
			hash [args [i]] = args [i + 1];
		}
		return hash;
	}

	public static void MoveTo (GameObject target, Vector3 position, float time)
	{
		iTween tween = target.AddComponent<iTween> ();
		tween.isMove = true;
		tween.from = target.transform.position;
		tween.by = position - tween.from;
		tween.time = time;
	}

	// "y" is the number of whole turns about y.
	public static void RotateBy (GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween> ();
		tween.from = target.transform.rotation.eulerAngles;
		tween.by = new Vector3 (0, Convert.ToSingle (args ["y"]) * 360, 0);
		tween.time = Convert.ToSingle (args ["time"]);
		tween.loopType = (LoopType)args ["looptype"];
	}

	private void Update ()
	{
		elapsed += Time.deltaTime;
		float share = elapsed / time;
		if (loopType == LoopType.pingPong) {
			share = 1 - Math.Abs (share % 2 - 1);
		} else if (share >= 1) {
			share = 1;
			enabled = false;
		}
		if (isMove) {
			transform.position = from + by * share;
		} else {
			transform.rotation.eulerAngles = from + by * share;
		}
	}
}
