/*
 * Collects path-building calls as a GeometrySink and assembles them into a PathElement made of
 * PathBuilder7 figures. Runs of straight segments are buffered in points and flushed as one
 * BitmapElement polyline when a curve, a new figure, a close or Finish follows, while curves are
 * added as QuadShape segments; which branch runs depends on the base class value bilr. ToGeometry
 * sets the fill mode from the flag its first call returns and hands back the result only if it
 * holds something. InflateSmallBounds separately widens a thin four-point polyline.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;

using System.Runtime.Versioning;
using DraneZo;

internal sealed class PathConverter : GeometrySink
{
    private PathElement result;
    private PathBuilder7 currentFigure;
    private List<PointF> points;
    public PathConverter()
    {
        this.result = new PathElement();
    }
    /// <summary>
    /// Smallest allowed short side for InflateSmallBounds; it is static and writable, so a change
    /// affects every later call.
    /// </summary>
    internal static float MinimumExtent = 0.65f;
    public PathElement ToGeometry(GraphicsPath path)
    {
        bool winding = this.__n7d18dcf17f3c652eb1d573a7(path);
        this.result.bulk(winding ? FillMode.Winding : FillMode.Alternate);
        // A result with nothing in it comes back as null rather than as an empty PathElement.
        if (this.result.__n64eb089132e564ee1e3fe61e() > 0)
        {
            return this.result;
        }
        return null;
    }
    public override void CloseFigure()
    {
        if (this.bilr == 1)
        {
            var polyline = new BitmapElement(this.points);
            this.currentFigure.__n0e5adb02bc38ca699b6bf8d1(polyline);
            this.points = null;
        }
        this.currentFigure.ggqa(true);
        this.result.__n0e5adb02bc38ca699b6bf8d1(this.currentFigure);
        this.currentFigure = null;
    }
    public override void CurveTo(double x1, double y1, double x2, double y2, double x3, double y3)
    {
        BitmapElement polyline;
        if (this.bilr == 1)
        {
            polyline = new BitmapElement(this.points);
            this.currentFigure.__n0e5adb02bc38ca699b6bf8d1(polyline);
            this.points = null;
        }
        var curve = new QuadShape(this.bils, new PointF((float)x1, (float)y1), new PointF((float)x2, (float)y2), new PointF((float)x3, (float)y3));
        this.currentFigure.__n0e5adb02bc38ca699b6bf8d1(curve);
    }
    public override void QuadTo(double controlX, double controlY, double x, double y)
    {
        // With bilt, bilu as the segment start, these lift the quadratic to a cubic: each control
        // point sits one third of the way from the quadratic control toward an end. Start (0,0),
        // control (3,3), end (6,0) gives (2,2) and (4,2).
        double num = controlX + (this.bilt - controlX) / 3;
        double num2 = controlY + (this.bilu - controlY) / 3;
        double num3 = controlX + (x - controlX) / 3;
        double num4 = controlY + (y - controlY) / 3;
        this.CurveTo(num, num2, num3, num4, x, y);
    }
    public override void LineTo(double x, double y)
    {
        // For bilr 0, 2 or 3 a fresh run begins, seeded with bils so the polyline includes its
        // starting point; for 1 the point extends the current run.
        if (this.bilr == 0 || this.bilr == 2 || this.bilr == 3)
        {
            this.points = new List<PointF>();
            this.points.Add(this.bils);
        }
        this.points.Add(new PointF((float)x, (float)y));
    }
    public override void __ndbde4f62aadf69d7542208ca(double x, double y)
    {
        // Before a new figure starts, the previous one is added to the result when bilr is 1 or 3,
        // with its pending polyline flushed only for 1.
        if (this.bilr == 1 || this.bilr == 3)
        {
            if (this.bilr == 1)
            {
                var polyline = new BitmapElement(this.points);
                this.currentFigure.__n0e5adb02bc38ca699b6bf8d1(polyline);
            }
            this.points = null;
            this.result.__n0e5adb02bc38ca699b6bf8d1(this.currentFigure);
        }
        this.currentFigure = new PathBuilder7();
    }
    public override void Finish()
    {
        // Leftover points from trailing line segments are flushed first, and the open figure is
        // kept only if it has content.
        if (this.points != null)
        {
            var polyline = new BitmapElement(this.points);
            this.currentFigure.__n0e5adb02bc38ca699b6bf8d1(polyline);
        }
        if (this.currentFigure != null && this.currentFigure.__n64eb089132e564ee1e3fe61e() > 0)
        {
            this.result.__n0e5adb02bc38ca699b6bf8d1(this.currentFigure);
            this.currentFigure = null;
        }
        base.Finish();
    }
    public static PathElement InflateSmallBounds(PathElement geometry)
    {
        // Only a geometry of one figure whose single segment is a four-point polyline is examined;
        // anything else is returned unchanged.
        if (geometry.__n64eb089132e564ee1e3fe61e() == 1 && ((PathBuilder7)geometry[0]).__n64eb089132e564ee1e3fe61e() == 1)
        {
            int index;
            BitmapElement polyline;
            PointF point;
            float width;
            float height;
            float left;
            float top;
            float right;
            float bottom;
            var figure = ((PathBuilder7)geometry[0]);
            if (figure[0] is BitmapElement)
            {
                polyline = (BitmapElement)figure[0];
                if (polyline.crsv().Count == 4)
                {
                    // The start values lie beyond any realistic coordinate, so the first point
                    // sets all four edges.
                    left = 2147483647;
                    right = -2147483647;
                    top = 2147483647;
                    bottom = -2147483647;
                    for (index = 0; index < polyline.crsv().Count; index++)
                    {
                        point = polyline.crsv()[index];
                        if (point.X < left)
                        {
                            point = polyline.crsv()[index];
                            left = point.X;
                        }
                        point = polyline.crsv()[index];
                        if (point.X >= right)
                        {
                            point = polyline.crsv()[index];
                            right = point.X;
                        }
                        point = polyline.crsv()[index];
                        if (point.Y < top)
                        {
                            point = polyline.crsv()[index];
                            top = point.Y;
                        }
                        point = polyline.crsv()[index];
                        if (point.Y >= bottom)
                        {
                            point = polyline.crsv()[index];
                            bottom = point.Y;
                        }
                    }
                    width = right - left;
                    height = bottom - top;
                    // The shorter side decides; on a tie the height branch runs.
                    if ((width < height ? width : height) < MinimumExtent)
                    {
                        float dx;
                        float dy;
                        RectangleF bounds = new RectangleF(left, top, width, height);
                        if (width < height)
                        {
                            // Inflate grows both sides by dx and Offset moves left by dx again, so
                            // the left edge moves out by 2*dx while the right edge stays. Left 10,
                            // width 0.25: dx 0.2, X 9.6, width 0.65, right stays 10.25.
                            dx = (MinimumExtent - width) / 2f;
                            bounds.Inflate(dx, 0);
                            bounds.Offset(-dx, 0);
                        }
                        else
                        {
                            // Same for height: the top moves up and the bottom edge is kept.
                            dy = (MinimumExtent - height) / 2f;
                            bounds.Inflate(0, dy);
                            bounds.Offset(0, -dy);
                        }
                        return PathElement.buln(bounds);
                    }
                }
            }
        }
        return geometry;
    }
}
