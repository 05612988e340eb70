/*
 * Builds SVG path data text by visiting a FilledShape. BuildPath resets the buffer and transform
 * and calls shape.Accept; the visitor callbacks then append M, L and C commands, plus a closing
 * token for closed figures. pendingMove makes the first command of each figure a move. Later
 * segments are joined to the previous point with a line. Points pass through the shape's transform
 * only when one exists and applyTransform was requested.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;

internal sealed class PathDataWriter : ShapeVisitor
{
    /// <summary>
    /// End point of the last segment written. OnPolyline skips points equal to it, and it carries
    /// over between figures.
    /// </summary>
    private PointF lastPoint;

    private StringBuilder builder;

    private bool pendingMove;

    private Matrix transform;

    private bool applyTransform;

    private SvgFormatter formatter;

    internal PathDataWriter(AbstractTextRenderer renderer, SvgFormatter formatter)
        : base(renderer)
    {
        this.formatter = formatter;
    }

    internal PathDataWriter(AbstractTextRenderer renderer, SvgFormatter formatter, bool flag)
        : base(renderer, flag)
    {
        this.formatter = formatter;
    }

    [BoolFlagAttribute(true)]
    internal string BuildPath(FilledShape shape, bool applyTransform)
    {
        this.builder = new StringBuilder();
        this.applyTransform = applyTransform;
        this.transform = shape.qkn();
        shape.Accept(this);
        return this.builder.ToString();
    }

    public override void OnBeginFigure(ShapePath2 figure)
    {
        this.pendingMove = true;
    }

    public override void OnEndFigure(ShapePath2 figure)
    {
        if (figure.Closed)
        {
            this.builder.Append(StringTable.xjd(-301294443));
        }
    }

    public override void OnBezierCurves(ArcData arc)
    {
        // An arc with no segments emits nothing and leaves lastPoint unchanged. Otherwise the
        // first segment's start point is moved to or joined with a line, each segment adds one C
        // command, and lastPoint becomes the final end point.
        BezierSegment[] segments = arc.bxeo();
        if (segments.Length == 0)
        {
            return;
        }
        BezierSegment segment = segments[0];
        if (this.pendingMove)
        {
            MoveTo(segment.awnq());
            this.pendingMove = false;
        }
        else
        {
            LineTo(segment.awnq());
        }
        PointF[] points = new PointF[3];
        for (int index = 0; index < segments.Length; index++)
        {
            segment = segments[index];
            points[0] = segment.awnr();
            points[1] = segment.awns();
            points[2] = segment.awnt();
            CurveTo(points);
        }
        this.lastPoint = segment.awnt();
    }

    public override void OnPolyline(BoundsGeometry polyline)
    {
        if (polyline.abep().Count <= 0)
        {
            return;
        }
        // Points (0,0), (0,0), (4,3) with pendingMove set give one M at (0,0) and one L to (4,3);
        // the repeated point is dropped. Without pendingMove, the first point is also compared
        // with lastPoint.
        int start = 0;
        if (this.pendingMove)
        {
            MoveTo(polyline.abep()[start]);
            this.lastPoint = polyline.abep()[start];
            start++;
            this.pendingMove = false;
        }
        for (int index = start; index < polyline.abep().Count; index++)
        {
            PointF point = polyline.abep()[index];
            if (point.X != this.lastPoint.X || point.Y != this.lastPoint.Y)
            {
                LineTo(point);
                this.lastPoint = point;
            }
        }
    }

    public override void OnCubicCurve(BezierSegment2 curve)
    {
        BezierSegment segment;
        // A single curve follows the same rule as one arc segment: move or join with a line at its
        // start, then one C command.
        if (this.pendingMove)
        {
            segment = curve.Shape;
            MoveTo(segment.awnq());
            this.pendingMove = false;
        }
        else
        {
            segment = curve.Shape;
            LineTo(segment.awnq());
        }
        PointF[] points = new PointF[3];
        points[0] = curve.Shape.awnr();
        points[1] = curve.Shape.awns();
        points[2] = curve.Shape.awnt();
        CurveTo(points);
        this.lastPoint = curve.Shape.awnt();
    }

    private void MoveTo(PointF point)
    {
        if (this.transform != null && this.applyTransform)
        {
            // The point is copied because Matrix.TransformPoints overwrites the array it is given.
            PointF[] array = new PointF[]
            {
                new PointF(point.X, point.Y)
            };
            this.transform.TransformPoints(array);
            this.builder.Append('M');
            this.builder.Append(this.formatter.FormatPoint(array[0]));
            this.builder.Append(' ');
            return;
        }
        this.builder.Append('M');
        this.builder.Append(this.formatter.FormatPoint(point));
        this.builder.Append(' ');
    }

    private void LineTo(PointF point)
    {
        if (this.transform != null && this.applyTransform)
        {
            PointF[] array = new PointF[]
            {
                new PointF(point.X, point.Y)
            };
            this.transform.TransformPoints(array);
            this.builder.Append('L');
            this.builder.Append(this.formatter.FormatPoint(array[0]));
            this.builder.Append(' ');
            return;
        }
        this.builder.Append('L');
        this.builder.Append(this.formatter.FormatPoint(point));
        this.builder.Append(' ');
    }

    private void CurveTo(PointF[] points)
    {
        // Each of the three points is followed by a space, so 'C' comes directly before the first
        // point.
        this.builder.Append('C');
        if (this.transform != null && this.applyTransform)
        {
            PointF[] array = new PointF[points.Length];
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = new PointF(points[i].X, points[i].Y);
            }
            this.transform.TransformPoints(array);
            for (int j = 0; j < points.Length; j++)
            {
                this.builder.Append(this.formatter.FormatPoint(array[j]));
                this.builder.Append(' ');
            }
            return;
        }
        for (int k = 0; k < points.Length; k++)
        {
            this.builder.Append(this.formatter.FormatPoint(points[k]));
            this.builder.Append(' ');
        }
    }
}
