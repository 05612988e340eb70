/*
 * Fluent path builder that forwards move, line and cubic-curve commands to an IRenderContext and
 * remembers the last point reached. That remembered point lets the relative methods resolve their
 * offsets, and it lets CurveTo decide whether a move is needed first. Instances come only from
 * Create, and each method returns the same builder for chaining.
 */
using System.Drawing;

internal sealed class PathBuilder4
{
	private IRenderContext context;

	/// <summary>
	/// Last end point sent to the context; it stays at (0,0) until a move, line or curve sets it.
	/// </summary>
	private PointF currentPoint;

	private PathBuilder4(IRenderContext renderContext)
	{
		context = renderContext;
	}

	public static PathBuilder4 Create(IRenderContext renderContext)
	{
		return new PathBuilder4(renderContext);
	}

	public PathBuilder4 MoveTo(ComparableValue x, ComparableValue y)
	{
		// ComparableValue arguments are cast to float and routed to the float overload, as in the
		// other ComparableValue overloads.
		return MoveTo((float)x, (float)y);
	}

	public PathBuilder4 MoveTo(float x, float y)
	{
		currentPoint = new PointF(x, y);
		context.MoveTo(currentPoint);
		return this;
	}

	public PathBuilder4 Offset(PointF delta)
	{
		// Moves relative to the current point; for example, current (10,5) with delta (2,-1) moves
		// to (12,4).
		return MoveTo(currentPoint.X + delta.X, currentPoint.Y + delta.Y);
	}

	public PathBuilder4 LineTo(ComparableValue x, ComparableValue y)
	{
		return LineTo((float)x, (float)y);
	}

	public PathBuilder4 LineTo(float x, float y)
	{
		currentPoint = new PointF(x, y);
		// Records the new end point before passing it to the context.
		context.__n7cbac6873ccd8182fdc1d518(currentPoint);
		return this;
	}

	public PathBuilder4 RelativeLineTo(float dx, float dy)
	{
		return LineTo(currentPoint.X + dx, currentPoint.Y + dy);
	}

	public PathBuilder4 CurveTo(CubicBezierSegment segment)
	{
		// Unpacks the segment's start, two control points and end into the eight-coordinate
		// overload.
		return CurveTo(segment.Start.fefl, segment.Start.fefm, segment.Control1.fefl, segment.Control1.fefm, segment.Control2.fefl, segment.Control2.fefm, segment.End.fefl, segment.End.fefm);
	}

	public PathBuilder4 CurveTo(ComparableValue startX, ComparableValue startY, ComparableValue control1X, ComparableValue control1Y, ComparableValue control2X, ComparableValue control2Y, ComparableValue endX, ComparableValue endY)
	{
		return CurveTo((float)startX, (float)startY, (float)control1X, (float)control1Y, (float)control2X, (float)control2Y, (float)endX, (float)endY);
	}

	public PathBuilder4 CurveTo(float startX, float startY, float control1X, float control1Y, float control2X, float control2Y, float endX, float endY)
	{
		// Exact float comparison: if the curve's start is not the current point, a move is issued
		// first so that the curve begins where requested.
		if (currentPoint != new PointF(startX, startY))
		{
			context.MoveTo(new PointF(startX, startY));
		}
		context.CurveTo(new PointF(control1X, control1Y), new PointF(control2X, control2Y), new PointF(endX, endY));
		currentPoint = new PointF(endX, endY);
		return this;
	}

	public PathBuilder4 RelativeCurveTo(ComparableValue dx0, ComparableValue dy0, ComparableValue dx1, ComparableValue dy1, ComparableValue dx2, ComparableValue dy2, ComparableValue dx3, ComparableValue dy3)
	{
		return RelativeCurveTo((float)dx0, (float)dy0, (float)dx1, (float)dy1, (float)dx2, (float)dy2, (float)dx3, (float)dy3);
	}

	public PathBuilder4 RelativeCurveTo(float dx1, float dy1, float dx2, float dy2, float dx3, float dy3)
	{
		// The start is the current point itself, so no extra move occurs; from (10,10), offsets
		// (1,2), (3,4) and (5,6) give controls (11,12) and (13,14) and end (15,16).
		return CurveTo(currentPoint.X, currentPoint.Y, currentPoint.X + dx1, currentPoint.Y + dy1, currentPoint.X + dx2, currentPoint.Y + dy2, currentPoint.X + dx3, currentPoint.Y + dy3);
	}

	public PathBuilder4 RelativeCurveTo(float dx0, float dy0, float dx1, float dy1, float dx2, float dy2, float dx3, float dy3)
	{
		// The start is offset too, so any nonzero dx0 or dy0 makes CurveTo issue a move before
		// drawing the curve.
		return CurveTo(currentPoint.X + dx0, currentPoint.Y + dy0, currentPoint.X + dx1, currentPoint.Y + dy1, currentPoint.X + dx2, currentPoint.Y + dy2, currentPoint.X + dx3, currentPoint.Y + dy3);
	}
}
