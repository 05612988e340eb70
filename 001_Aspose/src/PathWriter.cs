/*
 * Turns the figure geometry that ShapeVisitor visits into path operators written to the canvas as
 * text. isFigureStart links the calls: BeginFigure sets it, the first point emitted by a polyline
 * or Bézier write becomes a move-to and clears it, and each later point is joined with a line-to
 * or curve-to. EndFigure adds a closing operator only for closed paths that produced at least one
 * point. Each operator is built from formatted coordinates followed by a suffix taken from
 * StringTable.
 */
using System;

internal sealed class PathWriter : ShapeVisitor
{
    [FieldFlag]
    private readonly Canvas2 canvas;
    private bool isFigureStart;

    public PathWriter(AbstractTextRenderer renderer, Canvas2 canvas) : base(renderer)
    {
        this.canvas = canvas;
    }

    public PathWriter(AbstractTextRenderer renderer, Canvas2 canvas, bool flag) : base(renderer, flag)
    {
        this.canvas = canvas;
    }

    public override void BeginFigure(ShapePath2 path)
    {
        isFigureStart = true;
    }

    public override void EndFigure(ShapePath2 path)
    {
        // A figure that emitted no point gets no closing operator, so an empty closed figure
        // produces no output.
        if (!isFigureStart && path.Closed())
        {
            canvas.WriteOperator(StringTable.GetString(-301377944));
        }
    }

    public override void WritePolyline(BoundsGeometry polyline)
    {
        if (polyline.GetPoints().Count <= 0)
        {
            return;
        }
        // At figure start, the first iteration moves to point 0 and uses up index 0; later
        // iterations draw a line to their own point. Example: three points give move p0, line p1,
        // line p2. Mid-figure, every point including p0 becomes a line.
        for (int index = 0; index < polyline.GetPoints().Count; index++)
        {
            if (isFigureStart)
            {
                MoveTo(polyline.GetPoints()[0]);
                isFigureStart = false;
            }
            else
            {
                System.Drawing.PointF point = polyline.GetPoints()[index];
                LineTo(point);
            }
        }
    }

    public override void WriteBezierPath(ArcData path)
    {
        BezierSegment[] segments = path.GetSegments();
        if (segments.Length == 0)
        {
            return;
        }
        // TopLeft serves as the start point: it either opens the figure or is joined from the
        // current point by a line.
        BezierSegment first = segments[0];
        if (isFigureStart)
        {
            MoveTo(first.TopLeft());
            isFigureStart = false;
        }
        else
        {
            LineTo(first.TopLeft());
        }
        // Each segment emits one curve through TopRight, BottomLeft and BottomRight. Only the
        // first segment's TopLeft is used, so each segment must start where the previous one
        // ended.
        for (int index = 0; index < segments.Length; index++)
        {
            System.Drawing.PointF[] controlPoints = new System.Drawing.PointF[3];
            controlPoints[0] = segments[index].TopRight();
            controlPoints[1] = segments[index].BottomLeft();
            controlPoints[2] = segments[index].BottomRight();
            CurveTo(controlPoints);
        }
    }

    public override void WriteBezierSegment(BezierSegment2 segment)
    {
        if (isFigureStart)
        {
            BezierSegment start = segment.Shape();
            MoveTo(start.TopLeft());
            isFigureStart = false;
        }
        else
        {
            BezierSegment start = segment.Shape();
            LineTo(start.TopLeft());
        }
        // Fills the three curve points in the same order as WriteBezierPath: TopRight, BottomLeft,
        // BottomRight.
        System.Drawing.PointF[] points = new System.Drawing.PointF[3];
        System.Drawing.PointF[] firstTarget = points;
        int firstIndex = 0;
        BezierSegment current = segment.Shape();
        firstTarget[firstIndex] = current.TopRight();
        System.Drawing.PointF[] secondTarget = points;
        int secondIndex = 1;
        current = segment.Shape();
        secondTarget[secondIndex] = current.BottomLeft();
        System.Drawing.PointF[] thirdTarget = points;
        int thirdIndex = 2;
        current = segment.Shape();
        thirdTarget[thirdIndex] = current.BottomRight();
        CurveTo(points);
    }

    private void MoveTo(System.Drawing.PointF point)
    {
        // Capacity 16 is only a starting size; the builder grows if the coordinates need more
        // room.
        System.Text.StringBuilder builder = new System.Text.StringBuilder(16);
        IHeaderWriter.AppendPoints(point, builder);
        builder.Append(StringTable.GetString(-301290219));
        canvas.WriteOperator(builder.ToString());
    }

    private void LineTo(System.Drawing.PointF point)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder(16);
        IHeaderWriter.AppendPoints(point, builder);
        builder.Append(StringTable.GetString(-301290228));
        canvas.WriteOperator(builder.ToString());
    }

    private void CurveTo(System.Drawing.PointF[] points)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder(64);
        IHeaderWriter.AppendPoints(points, builder);
        builder.Append(StringTable.GetString(-301290117));
        canvas.WriteOperator(builder.ToString());
    }
}
