/// <summary>
/// Four text alignments, with Center at zero and therefore the default, followed by left, right and
/// full justification.
/// </summary>
internal enum TextAlignment
{
	Center,
	LeftJustified,
	RightJustified,
	FullyJustified
}
