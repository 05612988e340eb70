/*
 * Turns shape geometry into an SVG path string by visiting it. BuildPath resets the builder and
 * transform state, and the geometry then calls back into the visit methods one figure at a time.
 * The start of each figure sets a pending flag, so its first point becomes an M command. Later
 * points become L or C commands, and a closed figure ends with Z. Points are optionally mapped
 * through the geometry's transform and, when not written as-is, divided by a scale factor before
 * being formatted.
 */
using System;
using Aspose.Diagram;
using System.Drawing;

/// <summary>
/// Builds SVG path data from shape geometry
/// </summary>
internal sealed class SvgPathBuilder : NodeVisitor
{
    System.Text.StringBuilder builder;
    private bool pendingMove;
    TransformMatrix transform;
    private bool applyTransform;
    private bool convertToString = true;
    private float scaleFactor = 1.0f;

    /// <summary>
    /// Constructor
    /// </summary>
    public SvgPathBuilder() : base()
    {
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="convertToString">Whether points are written without scaling</param>
    /// <param name="scaleFactor">The divisor applied to points otherwise</param>
    public SvgPathBuilder(bool convertToString, float scaleFactor) : this()
    {
        this.convertToString = convertToString;
        this.scaleFactor = scaleFactor;
    }

    /// <summary>
    /// Gets the path string of a geometry
    /// </summary>
    /// <param name="path">The geometry</param>
    /// <param name="transform">Whether to apply the geometry's transformation</param>
    /// <returns>A string representation of the path.</returns>
    [ConditionalWrite(true)]
    internal string BuildPath(ShapeGeometry path, bool transform)
    {
        // All path state lives in fields, so each call replaces the previous call's builder,
        // transform flag and transform.
        builder = new System.Text.StringBuilder();
        applyTransform = transform;
        this.transform = path.GetDocument();
        path.Apply(this);

        return builder.ToString();
    }

    public override void OnBeginFigure(GeometryPath s)
    {
        // The next point visited after this one is written with M instead of L, which starts a new
        // subpath.
        pendingMove = true;
    }

    public override void OnEndFigure(GeometryPath s)
    {
        if (s.Closed())
            builder.Append('Z');
    }

    public override void Visit(PointPath s)
    {
        // An empty point list writes nothing and leaves any pending move for the next segment.
        if (s.GetPoints().Count <= 0)
            return;
        int i = 0;
        // At a figure start, the points (0,0), (10,0) and (10,5) produce one M command for the
        // first point and L commands for the other two.
        if (pendingMove)
        {
            MoveTo((PointF)s.GetPoints()[i++]);
            pendingMove = false;
        }
        for (; i < s.GetPoints().Count; i++)
        {
            PointF point = (PointF)s.GetPoints()[i];
            LineTo(point);
        }
    }

    public override void Visit(BezierSegment2 s)
    {
        if (pendingMove)
        {
            // Bezier coordinates are multiplied by 72. The start point opens the subpath if a move
            // is pending; otherwise an L command joins it to the current end.
            MoveTo(new PointF((float)s.gmr().quj().X * 72, (float)s.gmr().quj().Y * 72));
            pendingMove = false;
        }
        else
        {
            LineTo(new PointF((float)s.gmr().quj().X * 72, (float)s.gmr().quj().Y * 72));
        }
        // The three remaining curve points are written together after a single C command.
        PointF[] ends = new PointF[3];
        ends[0] = new PointF((float)s.gmr().quk().X * 72,
                (float)s.gmr().quk().Y * 72);
        ends[1] = new PointF((float)s.gmr().qul().X * 72,
                (float)s.gmr().qul().Y * 72);
        ends[2] = new PointF((float)s.gmr().qum().X * 72,
                (float)s.gmr().qum().Y * 72);
        CurveTo(ends);
    }

    /// <summary>
    /// Processes move commmands
    /// </summary>
    /// <param name="point">The point</param>
    private void MoveTo(PointF point)
    {
        // The transform is used only when the caller asked for it and the geometry supplied one;
        // otherwise the point is written unchanged.
        if (transform != null && applyTransform)
        {
            PointF result = transform.yme(point);
            builder.Append('M');
            AppendPoint(result);
        }
        else
        {
            builder.Append('M');
            AppendPoint(point);
        }
    }

    /// <summary>
    /// Processes line commmands
    /// </summary>
    /// <param name="point">The point</param>
    private void LineTo(PointF point)
    {
        if (transform != null && applyTransform)
        {
            PointF result = transform.yme(point);
            builder.Append('L');
            AppendPoint(result);
        }
        else
        {
            builder.Append('L');
            AppendPoint(point);
        }
    }

    /// <summary>
    /// Processes curveto commmands
    /// </summary>
    /// <param name="points">The points</param>
    private void CurveTo(PointF[] points)
    {
        builder.Append('C');
        if (transform != null && applyTransform)
        {
            // The points are copied, and the copy is transformed as a batch and read back, so the
            // caller's array keeps its original values.
            PointF[] pss = new PointF[points.Length];
            for (int i = 0; i < pss.Length; i++)
            {
                pss[i] = new PointF(points[i].X, points[i].Y);
            }
            transform.yme(pss);
            for (int i = 0; i < pss.Length; i++)
            {
                AppendPoint(pss[i]);
            }
        }
        else
        {
            for (int i = 0; i < points.Length; i++)
            {
                AppendPoint(points[i]);
            }
        }
    }

    /// <summary>
    /// Writes point to the string builder
    /// </summary>
    /// <param name="point">The point to write</param>
    private void AppendPoint(PointF point)
    {
        // Each point is written as x, a comma, y and a trailing space. When convertToString is
        // false and scaleFactor is 2, the point (10, 4) is written from the values 5 and 2.
        if (this.convertToString)
        {
            this.builder.Append(ValueFormatter.FormatFloatRound(point.X));
            this.builder.Append(',');
            this.builder.Append(ValueFormatter.FormatFloatRound(point.Y));
            this.builder.Append(' ');
        }
        else
        {
            this.builder.Append(ValueFormatter.FormatFloatRound(point.X / scaleFactor));
            this.builder.Append(',');
            this.builder.Append(ValueFormatter.FormatFloatRound(point.Y / scaleFactor));
            this.builder.Append(' ');
        }
    }
}
