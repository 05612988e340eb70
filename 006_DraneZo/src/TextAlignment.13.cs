/// <summary>
/// Alignment modes with Center at 0, so an unset value defaults to Center.
/// </summary>
enum TextAlignment
{
	Center,
	LeftJustified,
	RightJustified,
	FullyJustified
}
