/*
 * Holds two corner points, Start and End, built from a location and size, from two points, or from
 * four coordinates.
 */
using System.Drawing;

internal struct PointPair
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	internal Point Start;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	internal Point End;

	/// <summary>
	/// End is the location shifted by width and height, so (2, 3) with 4 by 5 gives (6, 8).
	/// </summary>
	internal PointPair(Point location, int width, int height)
	{
		Start = location;
		End = new Point(location.X + width, location.Y + height);
	}

	internal PointPair(Point start, Point end)
	{
		Start = start;
		End = end;
	}

	internal PointPair(int x1, int y1, int x2, int y2)
	{
		Start = new Point(x1, y1);
		End = new Point(x2, y2);
	}
}
