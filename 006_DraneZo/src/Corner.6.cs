/// <summary>
/// Four corner values numbered 0 to 3, with BottomLeft as the default value 0.
/// </summary>
internal enum Corner
{
	BottomLeft,
	TopLeft,
	BottomRight,
	TopRight
}
