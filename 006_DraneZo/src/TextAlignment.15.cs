/// <summary>
/// Horizontal alignments from 0 to 4, with NormalHorizontal as the zero default and
/// ContinuousHorizontal last.
/// </summary>
internal enum TextAlignment
{
	NormalHorizontal = 0,
	Left = 1,
	Centre = 2,
	Right = 3,
	ContinuousHorizontal = 4
}
