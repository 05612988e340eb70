/*
 * Flips a rectangle whose height or width is negative, so its origin is the smaller edge and both
 * sizes are positive.
 */
using System.Drawing;

internal sealed class RectangleNormalizer : BoundsCalculator2
{
	protected override RectangleF Normalize(RectangleF rect)
	{
		if (rect.Top > rect.Bottom)
		{
			rect.Y = rect.Bottom;
			rect.Height = rect.Top - rect.Bottom;
		}
		if (rect.Left > rect.Right)
		{
			rect.X = rect.Right;
			rect.Width = rect.Left - rect.Right;
		}
		return rect;
	}
}
