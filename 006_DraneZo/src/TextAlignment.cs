/// <summary>
/// Seven alignments; Left is zero, so it is the default.
/// </summary>
internal enum TextAlignment
{
Left = 0,
Center = 1,
Right = 2,
Justified = 3,
JustifiedLow = 4,
Distributed = 5,
ThaiDistributed = 6,
}
