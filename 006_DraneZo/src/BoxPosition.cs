/// <summary>
/// Five box placements, valued 0 to 4 in the order they are declared.
/// </summary>
internal enum BoxPosition
{
	Center,

	Inset,

	Outset,

	Left,

	Right
}
