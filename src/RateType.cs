/*
 * A monster's rank: the label that Monster shows, the gold it pays and the label's colour.
 */
using System.ComponentModel;


public enum RateType
{
	[Description ("Normal")]
	[Prize (1)]
	[TColor (1, 1, 1)]
	normal,

	[Description ("Elite")]
	[Prize (5)]
	[TColor (0, 0, 1)]
	elite,

	[Description ("Boss")]
	[Prize (20)]
	[TColor (1, 0, 0)]
	boss,
}
