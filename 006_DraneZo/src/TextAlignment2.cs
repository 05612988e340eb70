/// <summary>
/// Five text alignments numbered 0 to 4.
/// </summary>
internal enum TextAlignment2
{
	NormalHorizontal,
	Left,
	Centre,
	Right,
	ContinuousHorizontal
}
