/// <summary>
/// Four horizontal text alignments, Left as zero through Justified as three.
/// </summary>
internal enum TextAlignment
{
	Left,
	Center,
	Right,
	Justified
}
