/// <summary>
/// Four corner positions: bottom or top, on the left or right side.
/// </summary>
internal enum Anchor
{
	BottomLeft,
	TopLeft,
	BottomRight,
	TopRight,
}
