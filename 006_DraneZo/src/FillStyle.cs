/// <summary>
/// Fill kinds numbered 0 to 6, from HOLLOW and SOLID through INTERPOLATED.
/// </summary>
internal enum FillStyle : int

{
	HOLLOW = 0,

	SOLID = 1,

	PATTERN = 2,

	HATCH = 3,

	EMPTY = 4,

	GEOMETRIC_PATTERN = 5,

	INTERPOLATED = 6,

}
