/// <summary>
/// Corners listed left side first, bottom before top. BottomLeft is 0 and so the default.
/// </summary>
internal enum Corner
{
	BottomLeft,
	TopLeft,
	BottomRight,
	TopRight
}
