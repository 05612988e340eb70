/*
 * Five horizontal alignment modes as int values zero through four.
 */
#pragma warning disable 1591
internal enum TextAlignment4 : int
{
	NormalHorizontal = 0,
	Left = 1,
	Centre = 2,
	Right = 3,
	ContinuousHorizontal = 4,
}
