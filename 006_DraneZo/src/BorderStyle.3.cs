/// <summary>
/// Five border placements stored as int and numbered 0 to 4; Center is zero, so it is the default
/// of an unset field.
/// </summary>
internal enum BorderStyle : int
{
	Center = 0,

	Inset = 1,

	Outset = 2,

	Left = 3,

	Right = 4,
}
