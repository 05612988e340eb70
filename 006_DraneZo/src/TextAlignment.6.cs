/// <summary>
/// Horizontal alignment choices. NormalHorizontal is zero, so it is the default.
/// </summary>
internal enum TextAlignment
{
	NormalHorizontal,
	Left,
	Centre,
	Right,
	ContinuousHorizontal
}
