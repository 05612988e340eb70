/// <summary>
/// Seven alignments numbered 0 to 6, with Left as the default value 0.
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
