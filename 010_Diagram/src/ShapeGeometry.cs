/*
 * Represents a shape's outline as a collection of GeometryPath figures plus drawing state: an
 * owner line style, a fill target, a linked geometry, a transform, a fill mode, flags, stroke
 * width, scale and bounds. Static factories build common figures: point lists, rectangles,
 * triangles, lines and small point markers. Clone copies the figures deeply but shares the
 * referenced objects. Apply(visitor) calls Visit, then the base traversal, then Leave. Before
 * that, for all but four visitor types, it first draws a path-gradient fill clipped to this
 * geometry. The bounds overload of Apply merges each figure's box into one extent.
 */
using System.Drawing;
using Aspose.Diagram;

internal sealed class ShapeGeometry : ShapeCollection3, IDocumentSource
{
    private LineStyle2 owner;
    private MarkupNode geometryTarget;
    /// <summary>
    /// The linked geometry returned by GetFormat. Clone copies this reference, not the object.
    /// </summary>
    private ShapeGeometry nextPath;
    /// <summary>
    /// Returned by GetDocument and applied to any gradient drawing built in Apply.
    /// </summary>
    private TransformMatrix transform;
    private System.Drawing.Drawing2D.FillMode fillMode;
    private ShapeHyperlink pathFormat;
    private bool filled;
    private bool locked;
    private Ellipse ellipse;
    private float strokeWidth;
    private float scale;
    /// <summary>
    /// Starts empty, and only SetBounds changes it.
    /// </summary>
    private RectangleF bounds = RectangleF.Empty;

    public ShapeGeometry()
    {
    }

    public ShapeGeometry(LineStyle2 owner)
    {
        this.owner = owner;
    }

    /// <summary>
    /// Builds one closed figure that starts at the top-left corner and lists all four corners. The
    /// first corner repeats the start point.
    /// </summary>
    public ShapeGeometry(RectangleF rect)
    {
        GeometryPath figure = new GeometryPath(rect.Location);
        figure.Closed(true);
        Add2(figure);
        PointPath corners;
        float[] points = new float[8];
        points[0] = rect.Left;
        points[1] = rect.Top;
        points[2] = rect.Right;
        points[3] = rect.Top;
        points[4] = rect.Right;
        points[5] = rect.Bottom;
        points[6] = rect.Left;
        points[7] = rect.Bottom;
        corners = new PointPath(points);
        figure.Add2(corners);
    }

    public LineStyle2 GetOwner3()
    {
        return owner;
    }

    public void SetOwner(LineStyle2 value)
    {
        owner = value;
    }

    public MarkupNode GetGeometryTarget()
    {
        return geometryTarget;
    }

    public void SetGeometryTarget(MarkupNode value)
    {
        geometryTarget = value;
    }

    /// <summary>
    /// Returns the linked geometry stored by SetNextPath.
    /// </summary>
    public ShapeGeometry GetFormat()
    {
        return nextPath;
    }

    public void SetNextPath(ShapeGeometry value)
    {
        nextPath = value;
    }

    /// <summary>
    /// Returns the transform stored by SetTransform.
    /// </summary>
    public TransformMatrix GetDocument()
    {
        return transform;
    }

    public void SetTransform(TransformMatrix value)
    {
        transform = value;
    }

    public System.Drawing.Drawing2D.FillMode GetFillMode()
    {
        return fillMode;
    }

    public void SetFillMode(System.Drawing.Drawing2D.FillMode value)
    {
        fillMode = value;
    }

    public bool IsClosed()
    {
        // Only the last figure decides, so an empty geometry counts as open.
        GeometryPath last = Count() > 0 ? (GeometryPath) this[Count() - 1] : null;
        return last != null && last.Closed();
    }

    public bool IsFilled()
    {
        return filled;
    }

    public void SetFilled(bool value)
    {
        filled = value;
    }

    public float GetStrokeWidth()
    {
        return strokeWidth;
    }

    public void SetStrokeWidth(float value)
    {
        strokeWidth = value;
    }

    public float GetScale()
    {
        return scale;
    }

    public void SetScale(float value)
    {
        scale = value;
    }

    public RectangleF GetBounds()
    {
        return bounds;
    }

    public void SetBounds(RectangleF value)
    {
        bounds = value;
    }

    public bool IsLocked()
    {
        return locked;
    }

    public void SetLocked(bool value)
    {
        locked = value;
    }

    public Ellipse GetEllipse()
    {
        return ellipse;
    }

    public void SetEllipse(Ellipse value)
    {
        ellipse = value;
    }

    public ShapeHyperlink GetPathFormat()
    {
        return pathFormat;
    }

    public void SetPathFormat(ShapeHyperlink value)
    {
        pathFormat = value;
    }

    public override void Apply(NodeVisitor visitor)
    {
        if (SupportsGradientFill(visitor))
        {
            MarkupNode target = GetGeometryTarget();
            if (target is PathGradientBrushModel)
            {
                Drawing2 gradientDrawing = null;
                // The gradient pass runs only when the first segment exists and has non-zero
                // alpha. A fully transparent first color skips it.
                if (target is PathGradientBrushModel && ((PathGradientBrushModel) target).GetSegments() != null && ((PathGradientBrushModel) target).GetSegments().Length > 0 && ((PathGradientBrushModel) target).GetSegments()[0].GetColor().Alpha() != 0)
                {
                    gradientDrawing = GradientDrawingBuilder.Build((PathGradientBrushModel) target);
                    Drawing2 wrapper = new Drawing2();
                    // The wrapper clips the gradient drawing to this geometry, and the gradient
                    // takes this geometry's transform before it is visited.
                    wrapper.SetClipPath(this);
                    gradientDrawing.SetTransform(GetDocument());
                    wrapper.Add2(gradientDrawing);
                    wrapper.Apply(visitor);
                }
            }
        }

        // The geometry itself is always visited, whether or not the gradient pass ran.
        visitor.Visit(this);
        base.Apply(visitor);
        visitor.Leave(this);
    }

    public static ShapeGeometry FromPoints(PointF[] points, bool closed)
    {
        ShapeGeometry geometry = new ShapeGeometry();
        geometry.Add2(GeometryPath.FromPoints(points, closed));
        return geometry;
    }

    public static ShapeGeometry FromRectangle(RectangleF rect)
    {
        ShapeGeometry geometry = new ShapeGeometry();
        geometry.Add2(GeometryPath.FromRectangle(rect));
        return geometry;
    }

    /// <summary>
    /// Works like the rectangle constructor but multiplies each corner by 72, so 1 becomes 72. The
    /// figure's start point keeps the unscaled location.
    /// </summary>
    public static ShapeGeometry FromScaledRectangle(RectangleF rect)
    {
        ShapeGeometry geometry = new ShapeGeometry();
        GeometryPath figure = new GeometryPath(rect.Location);
        figure.Closed(true);
        geometry.Add2(figure);
        PointPath corners;
        float[] points = new float[8];
        points[0] = rect.Left * 72f;
        points[1] = rect.Top * 72f;
        points[2] = rect.Right * 72f;
        points[3] = rect.Top * 72f;
        points[4] = rect.Right * 72f;
        points[5] = rect.Bottom * 72f;
        points[6] = rect.Left * 72f;
        points[7] = rect.Bottom * 72f;
        corners = new PointPath(points);
        figure.Add2(corners);
        return geometry;
    }

    public static ShapeGeometry FromRectangleWithOwner(RectangleF rect, LineStyle2 owner)
    {
        ShapeGeometry geometry = FromRectangle(rect);
        geometry.SetOwner(owner);
        return geometry;
    }

    /// <summary>
    /// The corner list ends at the first point, so the figure returns to its start explicitly as
    /// well as being marked closed.
    /// </summary>
    public static ShapeGeometry FromTriangle(PointF first, PointF second, PointF third)
    {
        ShapeGeometry geometry = new ShapeGeometry();
        GeometryPath figure = new GeometryPath(first);
        figure.Closed(true);
        geometry.Add2(figure);
        PointPath corners;
        float[] points = new float[6];
        points[0] = second.X;
        points[1] = second.Y;
        points[2] = third.X;
        points[3] = third.Y;
        points[4] = first.X;
        points[5] = first.Y;
        corners = new PointPath(points);
        figure.Add2(corners);
        return geometry;
    }

    public static ShapeGeometry FromLine(PointF start, PointF end)
    {
        ShapeGeometry geometry = new ShapeGeometry();
        geometry.Add2(GeometryPath.FromLine(start, end));
        return geometry;
    }

    public static ShapeGeometry FromPointWithOwner(PointF point, LineStyle2 owner)
    {
        // A point becomes a 2-by-2 square centred on it. For example, (5,5) gives corners from
        // (4,4) to (6,6).
        ShapeGeometry geometry = FromRectangle(new RectangleF(point.X - 1f, point.Y - 1f, 2f, 2f));
        geometry.SetOwner(owner);
        return geometry;
    }

    /// <summary>
    /// Transforms each figure in place. The transform field itself is left unchanged.
    /// </summary>
    public void ApplyTransform(TransformMatrix matrix)
    {
        for (int index = 0; index < Count(); index++)
        {
            GeometryPath figure = (GeometryPath) this[index];
            figure.Transform(matrix);
        }
    }

    /// <summary>
    /// Shares owner, target, nextPath and transform and clones each figure. Stroke width, scale,
    /// bounds, the filled and locked flags, the ellipse and pathFormat are not copied and stay at
    /// their defaults.
    /// </summary>
    public ShapeGeometry Clone()
    {
        ShapeGeometry copy = new ShapeGeometry();
        copy.owner = owner;
        copy.geometryTarget = geometryTarget;
        copy.nextPath = nextPath;
        copy.transform = transform;
        copy.SetFillMode(fillMode);
        for (int index = 0; index < Count(); index++)
        {
            GeometryPath figure = (GeometryPath) this[index];
            copy.Add2(figure.Clone());
        }

        return copy;
    }

    /// <summary>
    /// The first figure's box replaces the incoming max and min, and later figures widen it. With
    /// no figures, both stay as passed in. For example, boxes (0,0)-(2,3) and (-1,1)-(1,5) merge to
    /// min (-1,0) and max (2,5).
    /// </summary>
    public override void Apply(ref PointF max, ref PointF min, TransformMatrix matrix)
    {
        PointF childMax = new PointF(0f, 0f);
        PointF childMin = new PointF(0f, 0f);
        for (int index = 0; index < Count(); index++)
        {
            this[index].Apply(ref childMax, ref childMin, matrix);
            if (index == 0)
            {
                max.X = childMax.X;
                max.Y = childMax.Y;
                min.X = childMin.X;
                min.Y = childMin.Y;
            }
            else
            {
                if (max.X < childMax.X)
                {
                    max.X = childMax.X;
                }

                if (max.Y < childMax.Y)
                {
                    max.Y = childMax.Y;
                }

                if (min.X > childMin.X)
                {
                    min.X = childMin.X;
                }

                if (min.Y > childMin.Y)
                {
                    min.Y = childMin.Y;
                }
            }
        }
    }

    /// <summary>
    /// Returns false for the four visitor types named here, so they see only the geometry and never
    /// the extra gradient drawing.
    /// </summary>
    private bool SupportsGradientFill(NodeVisitor visitor)
    {
        return !(visitor is PathPointWriter) && !(visitor is SvgPathBuilder) && !(visitor is SvgDiagramWriter) && !(visitor is ShapeRenderer);
    }
}
