/// <summary>
/// Seven alignments. Left is 0 and so the default.
/// </summary>
internal enum TextAlignment
{
	Left,
	Center,
	Right,
	Justified,
	JustifiedLow,
	Distributed,
	ThaiDistributed
}
