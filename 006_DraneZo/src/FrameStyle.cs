/// <summary>
/// Five frame placements with no explicit values, so Center is 0 and Right is 4.
/// </summary>
internal enum FrameStyle
{
	Center,
	Inset,
	Outset,
	Left,
	Right,
}
