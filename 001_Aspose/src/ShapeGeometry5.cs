/*
 * Holds a drawing shape's geometry settings, such as flips, transform, bounds and cell anchors,
 * and turns its path data into a GraphicsPath. GetGeometry builds a ShapeGroup lazily: it calls
 * auym() on a lazily created eyl builder, runs PathDataParser over this object, and appends
 * whatever auyk yields. SetExpression clears that cached group so the next call rebuilds it. The
 * Add*, SetPoints and CloseShape methods forward to the same builder instance. BuildPath walks
 * each figure's segments into a GraphicsPath, mirrors the path around the target rectangle's
 * centre, and then either applies Transform and aligns the result or scales it to fill the
 * rectangle; ComputeShapeOffsets splits pixel offsets into a cell index and a remainder.
 */
using Aspose.Cells.Drawing;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;

internal class ShapeGeometry5
{
    /// <summary>
    /// Kept apart from the path builder; GetVertices hands out a copy of this list.
    /// </summary>
    private List<PointF> vertices = new List<PointF>();
    /// <summary>
    /// When Transform is set, BuildPath takes the aligning branch instead of scaling to the target
    /// rectangle.
    /// </summary>
    internal System.Drawing.Drawing2D.Matrix Transform;
    protected ShapeGroup BuiltGeometry;
    private eyl pathBuilder;
    /// <summary>
    /// Created on first use, so GetGeometry and every forwarding method share one instance.
    /// </summary>
    protected eyl GetPathBuilder()
    {
        if (pathBuilder == null) pathBuilder = new eyl();
        return pathBuilder;
    }
    internal int Rotation;
    /// <summary>
    /// Read only by BuildPath, which mirrors the path around the target rectangle's centre.
    /// </summary>
    internal bool FlipHorizontal;
    internal bool FlipVertical;
    internal System.Drawing.RectangleF Bounds;
    [FieldFlag]
    internal Shape SourceShape;
    internal int TopRow;
    internal int LeftColumn;
    internal int BottomRow;
    internal int RightColumn;
    internal float LineWidth;

    [FieldFlag]
    internal StyleEntry2 Formatting;
    protected string Title;
    protected string Expression;
    protected bool IsClosed;

    internal virtual bool IsClosedPath()
    {
        return this.IsClosed;
    }

    internal virtual bool IsFillDisabled()
    {
        return false;
    }


    public ShapeGeometry5()
    {
        this.Bounds = System.Drawing.RectangleF.Empty;
    }

    public string GetTitle()
    {
        return this.Title;
    }

    public void SetTitle(string p0)
    {
        this.Title = p0;
    }

    /// <summary>
    /// The group is cached in BuiltGeometry, and SetExpression is what forces a rebuild. When the
    /// builder has nothing to return from auyk, no extra entry is appended.
    /// </summary>
    public virtual ShapeGroup GetGeometry()
    {
        if (this.BuiltGeometry == null)
        {
            GetPathBuilder().auym();
            this.BuiltGeometry = new ShapeGroup();
            new PathDataParser(this).ParsePathData();
            if (GetPathBuilder().auyk() != null)
            {
                this.BuiltGeometry.rqn(GetPathBuilder().auyk());
            }
        }
        return this.BuiltGeometry;
    }

    public virtual string GetExpression()
    {
        return this.Expression;
    }

    public virtual void SetExpression(string p0)
    {
        this.Expression = p0;
        this.BuiltGeometry = null;
    }

    internal void AddVertex(PointF pt)
    {
        this.vertices.Add(pt);
    }

    /// <summary>
    /// Returns a copy, so changes made to the array do not reach the stored list.
    /// </summary>
    public PointF[] GetVertices()
    {
        PointF[] array = new PointF[vertices.Count];
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = vertices[i];
        }
        return array;
    }

    /// <summary>
    /// The target rectangle comes from SourceShape's Left, Top, Width and Height, so SourceShape
    /// must be set before this call.
    /// </summary>
    public GraphicsPath GetShapePath(bool edit, bool fill)
    {
        RectangleF rect = new RectangleF((float)SourceShape.Left, (float)SourceShape.Top, (float)SourceShape.Width, (float)SourceShape.Height);
        return BuildPath(rect, edit, fill);
    }

    /// <summary>
    /// When e is set, figures that are not IsVisible are skipped; when g is set, figures that are
    /// not IsLocked are skipped. The variable start tracks the current pen point: line, Bézier and
    /// polyline segments draw from it and move it, while move segments and polygons only reposition
    /// it.
    /// </summary>
    public virtual System.Drawing.Drawing2D.GraphicsPath BuildPath(System.Drawing.RectangleF c, bool e, bool g)
    {
        System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
        foreach (PolygonBuilder shape in GetGeometry())
        {
            // All figures are added to gp first; the flip, scale and offset are applied once to
            // the whole path after the loop.
            if ((e && !shape.IsVisible()) || (g && !shape.IsLocked()))
            {
                continue;
            }
            PointF point = shape.GetOrigin();
            System.Drawing.PointF start = new System.Drawing.PointF(point.X, point.Y);
            gp.StartFigure();
            foreach (SegmentItem bit in shape.GetBuilder())
            {
                if (bit is PointLabel)
                {
                    System.Drawing.PointF end = ((PointLabel)bit).GetLocation();
                    gp.AddLine(start, end);
                    start = end;
                    continue;
                }

                if (bit is ArcSegment)
                {
                    ArcSegment arc = (ArcSegment)bit;
                    System.Drawing.PointF location = arc.cbav();
                    System.Drawing.SizeF size = arc.cbax();
                    // An arc with zero or negative width or height adds nothing and leaves start
                    // where it was.
                    if (size.Width > 0f && size.Height > 0f)
                    {
                        gp.AddArc(new System.Drawing.RectangleF(location, size), arc.cbay(), arc.cbaz());
                        start = arc.cbaw();
                    }

                    continue;
                }

                if (bit is PointTriplet)
                {
                    PointTriplet arcTo = (PointTriplet)bit;
                    System.Drawing.PointF p = arcTo.FirstPoint();
                    System.Drawing.PointF p2 = arcTo.SecondPoint();
                    System.Drawing.PointF end = arcTo.ThirdPoint();
                    gp.AddBezier(start, p, p2, end);
                    start = end;
                    continue;
                }

                if (bit is PolyLineSegment)
                {
                    System.Drawing.PointF[] lines = ((PolyLineSegment)bit).bevg();
                    System.Drawing.PointF[] array = lines;
                    foreach (System.Drawing.PointF newPoint in array)
                    {
                        gp.AddLine(start, newPoint);
                        start = newPoint;
                    }
                    continue;
                }

                if (bit is CurveSegment)
                {
                    CurveSegment curve = (CurveSegment)bit;
                    // GDI+ AddBeziers expects 3n+1 points, the shared start plus three per curve,
                    // so snq has to supply three points per curve.
                    System.Drawing.PointF[] bezierArray = new System.Drawing.PointF[curve.snq().Length + 1];
                    bezierArray[0] = start;
                    for (int j = 0; j < curve.snq().Length; j++)
                    {
                        start = curve.snq()[j];
                        bezierArray[j + 1] = start;
                    }
                    gp.AddBeziers(bezierArray);
                    continue;
                }

                if (bit is MoveSegment)
                {
                    start = ((MoveSegment)bit).avqb();
                }
                else if (bit is PolygonGeometry)
                {
                    System.Drawing.PointF[] polyLines = ((PolygonGeometry)bit).GetPoints();
                    // The polygon's points are not drawn; only its last point becomes the new
                    // start.
                    start = polyLines[polyLines.Length - 1];
                }
            }

            // Closing joins the figure's last point back to its first.
            if (shape.IsClosed())
            {
                gp.CloseFigure();
            }
        }
        RectangleHelper.vca(gp);
        System.Drawing.Drawing2D.Matrix offsetMatrix = new System.Drawing.Drawing2D.Matrix();
        System.Drawing.Drawing2D.Matrix flipMatrix = new System.Drawing.Drawing2D.Matrix();
        // The translate-scale-translate sequence mirrors the path about the centre of c. For
        // example, with c at (0,0,100,40) the centre is (50,20), and a horizontal flip moves x 10
        // to x 90.
        float x = c.X + c.Width / 2f;
        float y = c.Y + c.Height / 2f;
        flipMatrix.Translate(x, y);
        flipMatrix.Scale(FlipHorizontal ? (-1) : 1, FlipVertical ? (-1) : 1);
        flipMatrix.Translate(0f - x, 0f - y);
        // The flip is applied before Transform, and the result is then shifted so that its
        // bounding box's top-left corner lands on c's top-left corner; there is no scaling to c's
        // size on this branch.
        if (Transform != null)
        {
            flipMatrix.Multiply(Transform);
            gp.Transform(flipMatrix);
            System.Drawing.RectangleF bounds = RectangleHelper.vca(gp);
            offsetMatrix.Translate(c.X - bounds.X, c.Y - bounds.Y);
            gp.Transform(offsetMatrix);
            return gp;
        }

        // These bounds are measured before the flip is applied. offsetMatrix is still the identity
        // here, so multiplying by it leaves flipMatrix unchanged.
        System.Drawing.RectangleF bounds2 = RectangleHelper.vca(gp);
        flipMatrix.Multiply(offsetMatrix);
        // Without one, it is scaled to fill c: bounds 50x20 with c 100x40 gives factors 2 and
        // 2. A zero bounds width or height leaves that axis unscaled.
        flipMatrix.Scale(bounds2.Width != 0f ? c.Width / bounds2.Width : 1f, bounds2.Height != 0f ? c.Height / bounds2.Height : 1f);
        gp.Transform(flipMatrix);
        // The final translation moves the scaled path by c's X and Y.
        offsetMatrix.Translate(c.X, c.Y);
        gp.Transform(offsetMatrix);

        return gp;
    }

    /// <summary>
    /// Returns the rectangle unchanged; this is a hook for subclasses.
    /// </summary>
    public virtual RectangleF AdjustBounds(RectangleF rect)
    {
        return rect;
    }

    internal static PointF[] ToArray(List<PointF> points)
    {
        PointF[] array = new PointF[points.Count];
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = points[i];
        }
        return array;
    }

    /// <summary>
    /// This method and the ones that follow only forward to the shared builder, so their effect
    /// depends on eyl.
    /// </summary>
    public virtual void AddPoint(PointF ctrlPt, bool rightClick, bool doubleClick)
    {
        GetPathBuilder().auym(ctrlPt, rightClick, doubleClick);
    }

    public virtual void CloseShape()
    {
        GetPathBuilder().auyn();
    }

    public virtual void AddCorner(PointF p)
    {
        GetPathBuilder().auym(p);
    }

    public virtual void AddCurve(PointF ctrlPt1, PointF endPt1)
    {
        GetPathBuilder().auym(ctrlPt1, endPt1);
    }

    public virtual void AddBezierSegment(PointF ctrlPt1, PointF ctrlPt2, PointF endPt2)
    {
        GetPathBuilder().auym(ctrlPt1, ctrlPt2, endPt2);
    }

    public virtual void AddPoints(PointF[] points)
    {
        GetPathBuilder().auym(points);
    }

    public virtual void SetPoints(PointF[] points)
    {
        GetPathBuilder().auyn(points);
    }

    public virtual void AddControlPoints(PointF[] points)
    {
        GetPathBuilder().auyo(points);
    }

    public virtual void AddArcSegment(PointF point, PointF endPoint, SizeF size, float rotation, float adj)
    {
        GetPathBuilder().auym(point, endPoint, size, rotation, adj);
    }

    /// <summary>
    /// Treats each span size as the extent from the start up to an index and advances until that
    /// extent reaches the offset. It then leaves the remainder in kRow and kCol and the index of
    /// the containing cell in afterRow and afterCol. For example, with rows of 20 and kRow 50, the
    /// extents run 20, 40, 60 and stop, so kRow becomes 10 and afterRow becomes 2.
    /// </summary>
    internal static void ComputeShapeOffsets(Aspose.Cells.Drawing.Shape shape, out int afterCol, ref int kCol, out int afterRow, ref int kRow)
    {
        int rowIndex = 0;
        int columnIndex = 0;
        int rowEnd = 0;
        int columnEnd = 0;
        int rowStart = 0;
        int columnStart = 0;
        while (kRow > rowEnd)
        {
            rowStart = rowEnd;
            rowEnd = RowColumnOffsets.GetRowSpanSizeInSheet(shape.Worksheet, 0, 0, ++rowIndex, 0);
        }

        while (kCol > columnEnd)
        {
            columnStart = columnEnd;
            columnEnd = RowColumnOffsets.GetRowSpanSize(shape, 0, 0, ++columnIndex, 0);
        }

        kRow -= rowStart;
        kCol -= columnStart;
        afterRow = rowIndex - 1;
        afterCol = columnIndex - 1;
        // An offset of zero never enters the loops, which leaves an index of -1 that is raised to
        // 0 here.
        if (afterCol < 0)
        {
            afterCol = 0;
        }

        if (afterRow < 0)
        {
            afterRow = 0;
        }
    }
}
