/*
 * Path segment that holds a PointF array.
 */
using System.Drawing;

internal sealed class CurveSegment : SegmentItem
{
	public CurveSegment()
	{
	}

	public CurveSegment(PointF[] points)
	{
		this.SetPoints(points);
	}

	internal PointF[] GetPoints()
	{
		return this.points;
	}

	internal void SetPoints(PointF[] value)
	{
		this.points = value;
	}

	internal override bool IsDynamic()
	{
		// Arrays that are null or shorter than three points count as dynamic; a two-point array is
		// one example.
		return this.GetPoints() == null || this.GetPoints().Length < 3;
	}

	private PointF[] points = null;
}
