/*
 * Attribute carrying red, green and blue floats, set by the constructor and writable afterwards.
 */
using UnityEngine;


public sealed class TColorAttribute : System.Attribute
{
	public TColorAttribute (float _r, float _g, float _b)
	{
		r = _r;
		g = _g;
		b = _b;
    }

	public float r { get; set; }

	public float g { get; set; }

	public float b { get; set; }
}
