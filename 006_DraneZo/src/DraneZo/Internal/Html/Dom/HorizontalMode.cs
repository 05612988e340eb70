/*
 * Horizontal alignment modes: normal, left, centre, right and continuous, numbered 0 to 4.
 */
namespace DraneZo.Internal.Html.Dom
{
	internal enum HorizontalMode : int
	{
		NormalHorizontal = 0,
		Left = 1,
		Centre = 2,
		Right = 3,
		ContinuousHorizontal = 4,
	}
}
