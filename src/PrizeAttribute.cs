/*
 * Attribute carrying a single integer prize, set only through its constructor.
 */
using UnityEngine;


public sealed class PrizeAttribute : System.Attribute
{
	private int _prize;
	
	public PrizeAttribute (int  prize)
	{
		this._prize = prize;
    }

	public int prize
	{
		get { return _prize; }
	}
}
