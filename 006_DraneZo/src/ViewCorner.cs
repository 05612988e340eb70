/// <summary>
/// Four view corners ordered BottomLeft, TopLeft, BottomRight, TopRight, valued 0 to 3.
/// </summary>
internal enum ViewCorner
{
	BottomLeft,
	TopLeft,
	BottomRight,
	TopRight
}
