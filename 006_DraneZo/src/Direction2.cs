/// <summary>
/// Four directions; RIGHT is 0, so an unset field holds RIGHT.
/// </summary>
internal enum Direction2
{
	RIGHT,
	LEFT,
	UP,
	DOWN
}
