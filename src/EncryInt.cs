/*
 * An int kept in memory XOR-ed with a random key of its own, so that the plain number is not stored.
 */
using UnityEngine;


public class EncryInt
{
	private int key;
	private int encryValue;

	public EncryInt (int value)
	{
		key = Random.Range (int.MinValue, int.MaxValue);
		Value = value;
	}

	public int Value
	{
		get { return encryValue ^ key; }
		set { encryValue = value ^ key; }
	}
}
