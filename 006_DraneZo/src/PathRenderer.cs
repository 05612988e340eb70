/*
 * Replays a visited path into an IPathBuilder2. Entering a closed path resets a first-point flag.
 * Point lists and cubic Bézier shapes become builder calls. Leaving the path closes the builder
 * path only if the path reports itself closed.
 */
using System.Drawing;

internal sealed class PathRenderer : NodeVisitor8
{
	private readonly IPathBuilder2 builder;

	private float lineWidth;

	private bool isFirstPoint;

	public PathRenderer(IPathBuilder2 builder)
	{
		this.builder = builder;
	}

	public PathRenderer(IPathBuilder2 builder, float lineWidth)
		: this(builder)
	{
		this.lineWidth = lineWidth;
	}

	public override void EnterDwp(ClosedPath path)
	{
		// Reset for each path, so the first point list or curve of every path takes the LineTo
		// branch below.
		isFirstPoint = true;
	}

	public override void LeaveDwp(ClosedPath path)
	{
		if (path.IsClosed())
		{
			builder.ClosePath();
		}
	}

	public override void VisitUby(PointPath points)
	{
		if (points.GetPoints().Count <= 0)
		{
			return;
		}
		// Only the first point of the path gets LineTo. The loop below starts at index 0, so that
		// point is then emitted again through MoveTo.
		if (isFirstPoint)
		{
			PointF pointF = points.GetPoints()[0];
			builder.LineTo(pointF.X, pointF.Y);
			isFirstPoint = false;
		}
		foreach (PointF item in points.GetPoints())
		{
			builder.MoveTo(item.X, item.Y);
		}
	}

	public override void VisitWzo(PathShape3 shape)
	{
		if (isFirstPoint)
		{
			PointF start = shape.GetGeometry().GetStartPoint();
			builder.LineTo(start.X, start.Y);
			isFirstPoint = false;
		}
		else
		{
			PointF start = shape.GetGeometry().GetStartPoint();
			builder.MoveTo(start.X, start.Y);
		}
		// The start point has already been emitted above, so the curve call supplies only the two
		// control points and the end point.
		CubicBezier curve = shape.GetGeometry();
		PointF control1 = curve.GetControlPoint1();
		PointF control2 = curve.GetControlPoint2();
		PointF end = curve.GetEndPoint();
		builder.CurveTo(control1.X, control1.Y, control2.X, control2.Y, end.X, end.Y);
	}
}
