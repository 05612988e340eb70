/// <summary>
/// Length units; Pt is zero, so a default LengthUnit means points, and None is last at nine.
/// </summary>
internal enum LengthUnit : int {
	Pt = 0,
	Em = 1,
	Ex = 2,
	Percents = 3,
	Px = 4,
	In = 5,
	Cm = 6,
	Mm = 7,
	Pc = 8,
	None = 9,
}
