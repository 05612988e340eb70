/*
 * Grows a RectangleF in place so it covers a given point or coordinate.
 */
using System.Drawing;

#pragma warning disable 1591 // remove XML header warning
internal struct RectangleExtender
{
	public static void IncludePoint(ref RectangleF c, PointF e)
	{
		IncludeX(ref c, e.X);
		IncludeY(ref c, e.Y);
	}

	public static void IncludeX(ref RectangleF c, float e)
	{
		// E.g. with X=2 and Width=3, IncludeX(1) gives X=1 and Width=4, IncludeX(7) gives Width=5,
		// and a value between 2 and 5 changes nothing.
		if (e < c.X)
		{
			c.Width = c.Right - e;
			c.X = e;
		}
		else if (e > c.Right)
		{
			c.Width = e - c.X;
		}
	}

	public static void IncludeY(ref RectangleF c, float e)
	{
		if (e < c.Y)
		{
			c.Height = c.Bottom - e;
			c.Y = e;
		}
		else if (e > c.Bottom)
		{
			c.Height = e - c.Y;
		}
	}
}
#pragma warning restore 1591 // restore XML header warning
