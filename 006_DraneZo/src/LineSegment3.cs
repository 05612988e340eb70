/*
 * Stores a segment's start and end points, which after construction are exposed only through
 * getters.
 */
using System.Drawing;
internal sealed class LineSegment3 : Pair6
{
	private PointF start;

	private PointF end;

	public LineSegment3(PointF start, PointF end)
		: base(2, 6)
	{
		this.start = start;
		this.end = end;
	}

	public PointF GetStart()
	{
		return start;
	}

	public PointF GetEnd()
	{
		return end;
	}
}
