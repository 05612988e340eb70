/*
 * Lists five edge placements, with Center as the zero default.
 */
#pragma warning disable CS1591
internal enum EdgeStyle
{
	Center,
	Inset,
	Outset,
	Left,
	Right
}
#pragma warning restore CS1591
