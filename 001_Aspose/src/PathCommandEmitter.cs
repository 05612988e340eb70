using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Turns shape outline geometry into drawing commands: move-to, line-to, bezier-to and close-path.
/// Each command is written through writer, after its points are mapped by output.bcnf.
/// isFigureStart is set by BeginFigure and cleared by the first point emitted after it. That point
/// becomes a move, and every later point becomes a line or curve joining on from the current
/// position.
/// </summary>
internal sealed class PathCommandEmitter : ShapeVisitor
{
	[FieldFlag]
	private readonly BinaryPropertyWriter writer;
	[FieldFlag]
	private readonly IDrawOutput output;
	private bool isFigureStart;

	public PathCommandEmitter(AbstractTextRenderer renderer, BinaryPropertyWriter writer, IDrawOutput output) : base(renderer)
	{
		this.writer = writer;
		this.output = output;
	}

	public PathCommandEmitter(AbstractTextRenderer renderer, BinaryPropertyWriter writer, IDrawOutput output, bool flag) : base(renderer, flag)
	{
		this.writer = writer;
		this.output = output;
	}

	public override void BeginFigure(ShapePath2 path)
	{
		isFigureStart = true;
	}

	public override void EndFigure(ShapePath2 path)
	{
		// Closes only a figure that emitted at least one point after BeginFigure and whose path
		// reports Closed().
		if (!isFigureStart && path.Closed())
		{
			new DeferredItems(CommandKind.ClosePath, (List<CommandArgument>)null).ApplyTo(writer);
		}
	}

	public override void AddPoints(BoundsGeometry bounds)
	{
		if (bounds.abep().Count <= 0)
		{
			return;
		}
		for (int index = 0; index < bounds.abep().Count; index++)
		{
			// At the start of a figure, the first point becomes a move and the rest become lines.
			// Mid-figure, every point, including the first, becomes a line.
			if (isFigureStart)
			{
				EmitMoveTo(bounds.abep()[0]);
				isFigureStart = false;
			}
			else
			{
				PointF point = bounds.abep()[index];
				EmitLineTo(point);
			}
		}
	}

	public override void AddBezierPath(ArcData arc)
	{
		BezierSegment[] segments = arc.bxeo();
		if (segments.Length == 0)
		{
			return;
		}
		// The first segment's start point either opens the figure or joins the curve to the
		// current position with a line. After that, each segment adds one bezier.
		BezierSegment first = segments[0];
		if (isFigureStart)
		{
			EmitMoveTo(first.awnq());
			isFigureStart = false;
		}
		else
		{
			EmitLineTo(first.awnq());
		}
		for (int index = 0; index < segments.Length; index++)
		{
			PointF[] points = new PointF[3];
			points[0] = segments[index].awnr();
			points[1] = segments[index].awns();
			points[2] = segments[index].awnt();
			EmitBezierTo(points);
		}
	}

	public override void AddBezierSegment(BezierSegment2 segment)
	{
		// Same joining rule as AddBezierPath, for a single segment.
		BezierSegment curve;
		if (isFigureStart)
		{
			curve = segment.Shape();
			EmitMoveTo(curve.awnq());
			isFigureStart = false;
		}
		else
		{
			curve = segment.Shape();
			EmitLineTo(curve.awnq());
		}
		PointF[] points = new PointF[3];
		curve = segment.Shape();
		points[0] = curve.awnr();
		curve = segment.Shape();
		points[1] = curve.awns();
		curve = segment.Shape();
		points[2] = curve.awnt();
		EmitBezierTo(points);
	}

	private void EmitMoveTo(PointF point)
	{
		PointElement element = new PointElement(output.bcnf(point));
		element.zyn(writer);
	}

	private void EmitLineTo(PointF point)
	{
		PointRecord record = new PointRecord(output.bcnf(point));
		record.zyn(writer);
	}

	private void EmitBezierTo(PointF[] points)
	{
		// The int casts truncate toward zero, so 3.7 becomes 3 and -1.2 becomes -1. Points are
		// emitted as ControlPoint1, ControlPoint2 and EndPoint.
		PointF[] mapped = output.bcnf(points);
		DeferredItems command = new DeferredItems(CommandKind.BezierTo, new List<CommandArgument>());
		command.AddItem(new CommandArgument(ArgumentKind.ControlPoint1, new Point((int)mapped[0].X, (int)mapped[0].Y)));
		command.AddItem(new CommandArgument(ArgumentKind.ControlPoint2, new Point((int)mapped[1].X, (int)mapped[1].Y)));
		command.AddItem(new CommandArgument(ArgumentKind.EndPoint, new Point((int)mapped[2].X, (int)mapped[2].Y)));
		command.ApplyTo(writer);
	}
}
