/// <summary>
/// Counterclockwise is 0 and the default; Clockwise is 1.
/// </summary>
internal enum RotationDirection
{
	Counterclockwise,
	Clockwise
}
