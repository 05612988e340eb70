/// <summary>
/// Alignments in which Center, not LeftJustified, is 0 and so the default.
/// </summary>
internal enum TextAlignment3
{
	Center,
	LeftJustified,
	RightJustified,
	FullyJustified
}
