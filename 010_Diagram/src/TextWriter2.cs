/*
 * Walks a shape's geometry as a visitor and turns each figure into PathWriter commands with
 * coordinates rounded to integers. The first point of a figure becomes a move, later points become
 * deltas from the writer's running totals, Bézier curves add control-point offsets, and a closed
 * figure ends with a delta back to its start point.
 */
using System.Drawing;

internal sealed class TextWriter2 : NodeVisitor
{
	private readonly PathWriter writer;
	private bool startPending;
	private PointF startPoint = PointF.Empty;

	public TextWriter2(PageWriter2 pageWriter)
		: this(new PathWriter(pageWriter))
	{
	}

	public TextWriter2(PathWriter writer)
	{
		this.writer = writer;
	}

	public void Accept(ShapeGeometry geometry)
	{
		geometry.Apply(this);
	}

	public override void OnBeginFigure(GeometryPath path)
	{
		// Makes the next point or curve start the figure's move target and saved start point.
		startPending = true;
	}

	public override void OnEndFigure(GeometryPath path)
	{
		if (path.Closed())
		{
			ClosePath();
		}
	}

	public override void Visit(PointPath path)
	{
		if (path.GetPoints().Count <= 0)
		{
			return;
		}
		if (startPending)
		{
			startPoint = (PointF)path.GetPoints()[0];
			MoveTo(startPoint);
			startPending = false;
		}
		for (int index = 0; index < path.GetPoints().Count; index++)
		{
			PointF point = (PointF)path.GetPoints()[index];
			LineTo(point);
		}
	}

	public override void Visit(BezierSegment2 segment)
	{
		if (startPending)
		{
			startPoint = segment.GetCurve().GetStartPoint();
			MoveTo(startPoint);
			startPending = false;
		}
		else
		{
			// A curve inside a figure first draws a line to its own start; LineTo adds nothing if
			// the pen is already there.
			LineTo(segment.GetCurve().GetStartPoint());
		}
		ControlPoints[] controlPoints = segment.GetCurve().GetControlPoints();
		foreach (ControlPoints points in controlPoints)
		{
			AddControlSegment(points.SecondPoint(), points.ThirdPoint());
		}
	}

	private void MoveTo(PointF point)
	{
		writer.AddMove(DataConversionHelper.RoundToInt32(point.X), DataConversionHelper.RoundToInt32(point.Y));
	}

	private void LineTo(PointF point)
	{
		int dx = DataConversionHelper.RoundToInt32(point.X) - writer.TotalX();
		int dy = DataConversionHelper.RoundToInt32(point.Y) - writer.TotalY();
		// Zero deltas are skipped, e.g. totals (12, 10) and point (12, 10) add nothing.
		if (dx == 0 && dy == 0)
		{
			return;
		}
		writer.AddDelta(dx, dy);
	}

	private void AddControlSegment(PointF first, PointF second)
	{
		// Writes the offset from the running totals to the first control point plus the offset
		// from it to the second.
		int dx = DataConversionHelper.RoundToInt32(first.X) - writer.TotalX();
		int dy = DataConversionHelper.RoundToInt32(first.Y) - writer.TotalY();
		int offsetX = DataConversionHelper.RoundToInt32(second.X) - DataConversionHelper.RoundToInt32(first.X);
		int offsetY = DataConversionHelper.RoundToInt32(second.Y) - DataConversionHelper.RoundToInt32(first.Y);
		writer.AddOffset(dx, dy, offsetX, offsetY);
	}

	private void ClosePath()
	{
		writer.AddDelta(DataConversionHelper.RoundToInt32(startPoint.X) - writer.TotalX(), DataConversionHelper.RoundToInt32(startPoint.Y) - writer.TotalY());
	}
}
