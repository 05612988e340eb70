/// <summary>
/// Five border placement choices numbered 0 to 4, with Center as the zero default.
/// </summary>
internal enum BorderStyle2
{
	Center = 0,
	Inset = 1,
	Outset = 2,
	Left = 3,
	Right = 4
}
