/*
 * Builds a System.Drawing GraphicsPath while a ShapeVisitor walks a shape: StartPath creates the
 * path, StartFigure and EndFigure bracket each figure, and the Add methods append polylines,
 * Béziers and arcs. Shape coordinates are converted to pixels with the DPI read once at
 * construction, and GetScaledBounds converts the path bounds back. StartPath has to come before
 * the other callbacks and the bounds getters, since they all use the path it creates.
 */
using System;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Drawing;

internal sealed class GraphicsPathBuilder : ShapeVisitor
{
    private GraphicsPath path;
    private float dpi = DpiHelper.GetDpi();

    internal GraphicsPathBuilder(AbstractTextRenderer renderer)
        : base(renderer)
    {
    }

    internal GraphicsPathBuilder(AbstractTextRenderer renderer, bool flag)
        : base(renderer, flag)
    {
    }

    public override void StartPath(FilledShape shape)
    {
        // The one argument of this GraphicsPath constructor is the fill mode, taken from the
        // shape.
        this.path = new GraphicsPath(shape.qkq());
    }

    public override void StartFigure(ShapePath2 figure)
    {
        this.path.StartFigure();
    }

    public override void EndFigure(ShapePath2 figure)
    {
        // Open figures are left unclosed, so no closing segment is drawn back to the start.
        if (figure.Closed())
        {
            this.path.CloseFigure();
        }
    }

    public override void AddPolyline(BoundsGeometry polyline)
    {
        // An empty polyline adds nothing and skips the copy and conversion.
        if (polyline.abep().Count == 0)
        {
            return;
        }
        PointF[] points;
        points = ToArray(polyline.abep());
        PointF[] scaled;
        scaled = new PointF[points.Length];
        for (int i = 0; i < points.Length; i++)
        {
            scaled[i] = this.ToPixels(points[i]);
        }
        this.path.AddLines(scaled);
    }

    public override void AddBezierSegment(BezierSegment2 segment)
    {
        this.path.AddBezier(this.ToPixels(segment.Shape().awnq()), this.ToPixels(segment.Shape().awnr()), this.ToPixels(segment.Shape().awns()), this.ToPixels(segment.Shape().awnt()));
    }

    public override void AddArcSegment(ArcData arc)
    {
        // Only the arc's rectangle is converted to pixels; bxer() and bxes() are passed unchanged
        // as the start and sweep angles in degrees.
        this.path.AddArc(this.ToPixels(arc.bxep().X), this.ToPixels(arc.bxep().Y), this.ToPixels(arc.bxeq().Width), this.ToPixels(arc.bxeq().Height), arc.bxer(), arc.bxes());
    }

    private static PointF[] ToArray(List<PointF> points)
    {
        PointF[] result;
        result = new PointF[points.Count];
        points.CopyTo(result);
        return result;
    }

    private PointF ToPixels(PointF point)
    {
        return new PointF(this.ToPixels(point.X), this.ToPixels(point.Y));
    }

    private float ToPixels(float value)
    {
        return (float)UnitConverter2.PointsToPixelsAtDpi(value, this.dpi);
    }

    private float ToPoints(float value)
    {
        return (float)UnitConverter2.PixelsToPointsAtDpi(value, this.dpi);
    }

    public GraphicsPath GetPath()
    {
        return this.path;
    }

    protected void SetPath(GraphicsPath value)
    {
        this.path = value;
    }

    public RectangleF GetBounds()
    {
        return this.path.GetBounds();
    }

    /// <summary>
    /// Converts the pixel bounds back to the shape's coordinate space with the same stored DPI.
    /// </summary>
    public RectangleF GetScaledBounds()
    {
        RectangleF bounds;
        bounds = this.GetBounds();
        return new RectangleF(this.ToPoints(bounds.X), this.ToPoints(bounds.Y), this.ToPoints(bounds.Width), this.ToPoints(bounds.Height));
    }
}
