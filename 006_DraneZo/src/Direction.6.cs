/// <summary>
/// Four movement directions. RIGHT is zero, so it is the default value of an unset Direction.
/// </summary>
internal enum Direction
{
	RIGHT,
	LEFT,
	UP,
	DOWN
}
