/// <summary>
/// Horizontal alignment choices; Center is zero, so it is the default value.
/// </summary>
internal enum HorizontalAlignment2
{
	Center,
	LeftJustified,
	RightJustified,
	FullyJustified
}
