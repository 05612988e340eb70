/*
 * Grows a RectangleF in place through ref so that it covers a given point or coordinate; a value
 * already inside leaves the rectangle unchanged.
 */
using System.Drawing;

internal struct RectangleExpander
{
	/// <summary>
	/// Although this overload shares its name with the X-only method, it widens the rectangle along
	/// both axes.
	/// </summary>
	public static void IncludeX(ref RectangleF rect, PointF point)
	{
		RectangleExpander.IncludeX(ref rect, point.X);
		RectangleExpander.IncludeY(ref rect, point.Y);
	}

	public static void IncludeX(ref RectangleF rect, float x)
	{
		if (x < rect.X)
		{
			// Right is read before X moves, so the far edge stays fixed: with X 10 and width 5, x
			// = 4 gives X 4 and width 11.
			rect.Width = rect.Right - x;
			rect.X = x;
			return;
		}
		if (x > rect.Right)
		{
			rect.Width = x - rect.X;
		}
	}

	public static void IncludeY(ref RectangleF rect, float y)
	{
		if (y < rect.Y)
		{
			rect.Height = rect.Bottom - y;
			rect.Y = y;
			return;
		}
		if (y > rect.Bottom)
		{
			rect.Height = y - rect.Y;
		}
	}
}
