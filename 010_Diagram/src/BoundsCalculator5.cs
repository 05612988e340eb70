/*
 * Visitor that walks a geometry tree and tracks the smallest and largest single value it meets. X
 * and Y coordinates, widths, heights, rectangle edges and line widths all fold into one shared
 * min/max pair, not separate axes. BeginVisit resets that state and lets the segment dispatch back
 * into the Visit and Enter overloads. Those overloads pass points, sizes and rectangles through
 * the private Include overloads down to Include(float). Check HasValue before trusting GetMin and
 * GetMax, because both stay 0 when nothing was included.
 */
using System.Drawing;

internal sealed class BoundsCalculator5 : NodeVisitor
{
    private bool hasValue;
    private float max;
    private float min;
    public BoundsCalculator5()
    {
    }

    /// <summary>
    /// Use this as the entry point for each measurement: without the reset, bounds from an earlier
    /// walk would carry over into this one.
    /// </summary>
    public void BeginVisit(GeometrySegment e)
    {
        this.min = 0f;
        this.max = 0f;
        this.hasValue = false;
        e.Apply(this);
    }

    public override void Visit(Drawing2 e)
    {
        if (e.GetDocument() != null)
        {
            this.Include(e.GetDocument());
        }
        if (e.acoq() != null)
        {
            this.Include(e.acoq());
        }
        if (e.GetFormat() != null)
        {
            e.GetFormat().Apply(this);
        }
    }

    private void Include(ShapeHyperlink e)
    {
        this.IncludeRect(e.Bounds());
    }

    /// <summary>
    /// The first value sets both bounds, and later values can only widen them; for inputs 3, -2 and
    /// 5 the result is min -2 and max 5.
    /// </summary>
    private void Include(float e)
    {
        if (!this.HasValue())
        {
            this.hasValue = true;
            this.min = e;
            this.max = e;
            return;
        }
        if (e < this.GetMin())
        {
            this.min = e;
        }
        if (e > this.GetMax())
        {
            this.max = e;
        }
    }

    /// <summary>
    /// All four edges go into the same pair, so a rectangle at x 10, y 20 sized 5 by 5 contributes
    /// 20, 10, 15 and 25.
    /// </summary>
    public void IncludeRect(RectangleF e)
    {
        this.Include(e.Top);
        this.Include(e.Left);
        this.Include(e.Right);
        this.Include(e.Bottom);
    }

    private void Include(TransformMatrix e)
    {
    }

    public override void Visit(TextShape e)
    {
        if (e.GetFormat() != null)
        {
            e.GetFormat().Apply(this);
        }
        if (e.GetDocument() != null)
        {
            this.Include(e.GetDocument());
        }
        if (e.GetTextStyle() != null)
        {
            this.Include(e.GetTextStyle());
        }
        this.Include(e.GetLocation());
        this.Include(e.GetSize());
    }

    private void Include(TextMeasurer e)
    {
    }

    public override void Visit(ShapeGeometry e)
    {
        if (e.GetDocument() != null)
        {
            this.Include(e.GetDocument());
        }
        if (e.GetOwner3() != null)
        {
            this.Include(e.GetOwner3());
        }
        if (e.GetGeometryTarget() != null)
        {
            this.Include(e.GetGeometryTarget());
        }
        if (e.GetFormat() != null)
        {
            e.GetFormat().Apply(this);
        }
    }

    /// <summary>
    /// Only WrappedBrushBase instances contribute. Their fill settings are always included; a
    /// linear gradient also adds its rectangle, and a path gradient adds its center and walks its
    /// color blend. Other fill kinds add nothing beyond the fill settings.
    /// </summary>
    private void Include(MarkupNode e)
    {
        WrappedBrushBase brush = e as WrappedBrushBase;
        if (brush == null)
        {
            return;
        }
        this.Include(brush.GetFillSettings());
        switch (e.GetSource())
        {
            case FillKind.LinearGradient:
                GradientBrush gradient = (GradientBrush)e;
                this.IncludeRect(gradient.jrx());
                return;

            case FillKind.PathGradient:
                PathGradientBrushModel pathGradient = (PathGradientBrushModel)e;
                this.Include(pathGradient.GetCenter());
                pathGradient.GetColorBlend().Apply(this);
                return;
        }
    }

    private void Include(LineStyle2 e)
    {
        this.Include(e.GetWidth());
    }

    public override void Visit(PointPath e)
    {
        // Each point adds its X and its Y separately to the shared bounds.
        for (int i = 0; i < e.GetPoints().Count; i++)
        {
            this.Include((PointF)e.GetPoints()[i]);
        }
    }

    private void Include(PointF e)
    {
        this.Include(e.X);
        this.Include(e.Y);
    }

    public override void Visit(BezierSegment2 e)
    {
        this.Include(e.gmr().quk());
        this.Include(e.gmr().qul());
        this.Include(e.gmr().qum());
        this.Include(e.gmr().quj());
    }

    public override void Visit(EmbeddedImage e)
    {
        if (e.GetOptions() != null)
        {
            this.Include(e.GetOptions());
        }
        this.Include(e.GetLocation());
        this.Include(e.GetSize());
    }

    /// <summary>
    /// Width and Height are treated as plain values, not as offsets from a location, so a 4 by 6
    /// size adds 4 and 6.
    /// </summary>
    private void Include(SizeF e)
    {
        this.Include(e.Width);
        this.Include(e.Height);
    }

    public override void Enter(cbz e)
    {
        this.Include(e.vcp());
    }

    public override void Enter(ControlPoint2 e)
    {
        this.Include(e.GetLocation());
    }

    public override void Visit(kg e)
    {
        this.Include(e.exd());
        this.Include(e.fui());
    }

    public override void Visit(CircleShape e)
    {
        this.Include(e.exd());
        this.Include(e.Radius());
    }

    public override void Visit(aok e)
    {
        this.Include(e.exd());
    }

    /// <summary>
    /// Returns true and records nothing for this node kind.
    /// </summary>
    public override bool Visit(je e)
    {
        return true;
    }

    public float GetMax()
    {
        return this.max;
    }

    public float GetMin()
    {
        return this.min;
    }

    public bool HasValue()
    {
        return this.hasValue;
    }
}
