/*
 * Draws a body rectangle with a wavy lower edge and two L-shaped six-point bands along its top and
 * right, each band shifted right by sideWidth and up by lidHeight from the one before. All three
 * parts are filled first and then outlined with the same geometry. DrawShape recomputes sideWidth
 * and lidHeight each time, and ShrinkBounds also uses them, so SetBounds before the first draw
 * sees both as 0.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal class SpinButtonShape : ShapeBase
{
    private float sideWidth;

    private float lidHeight;

    internal SpinButtonShape(RenderContext style, float width, float height, ShapeOptions2 north)
        : base(style, width, height, north)
    {
    }

    internal override void DrawShape()
    {
        // The insets scale with the rectangle, 7.4% of its width and 9.2% of its height, so a 100
        // × 50 rectangle gives sideWidth 7.4 and lidHeight 4.6.
        sideWidth = 0.074f * buci.GetRectangle().Width;
        lidHeight = 0.092f * buci.GetRectangle().Height;

        #region draw body

        // Anti-aliasing is switched on for this shape alone; the state is restored only after
        // base.lef(), so that call also draws with it.
        GraphicsState state = buce.Save();
        buce.ApplySmoothing(SmoothingMode.AntiAlias, true);

        float x0 = bucl;
        float y0 = bucm + 2f * lidHeight;
        // The body is narrowed by two side insets and shortened by two lid insets, which gives
        // 85.2 × 40.8 for the 100 × 50 example.
        float w0 = buci.GetRectangle().Width - 2f * sideWidth;
        float h0 = buci.GetRectangle().Height - 2f * lidHeight;

        RectangleF bounds = new RectangleF(x0, y0, w0, h0);

        LinePen pen = ShapeGeometry.CreatePen(buci.GetRightHandle());
        GraphicsPath p0 = new GraphicsPath();
        p0.AddRectangle(bounds);
        // The brush is built for the body rectangle p0 even when no fill happens, and both are
        // disposed at the end.
        Brush brush = ShapeGeometry.CreateFillBrush(buci.GetLeftHandle(), p0);

        #region fill

        // Skipped when aqmb() is true; the body path runs along the top, down the right side to
        // 80% of the height, then by a Bezier whose control points sit at mid-width at 80% and
        // 113% of the height, ending on the left side at 93%.
        if (!buci.GetLeftHandle().aqmb())
        {
            GraphicsPath p = new GraphicsPath();
            PointF[] points = new PointF[4];
            points[0] = new PointF(bounds.X, bounds.Y);
            points[1] = new PointF((bounds.X + bounds.Width), bounds.Y);
            points[2] = new PointF((bounds.X + bounds.Width), (bounds.Y + 0.8f * bounds.Height));
            points[3] = new PointF(bounds.X, (bounds.Y + 0.93f * bounds.Height));

            PointF endPoint1 = new PointF((bounds.X + bounds.Width / 2), (bounds.Y + bounds.Height * 1.13f));
            PointF endPoint2 = new PointF((bounds.X + bounds.Width / 2), (bounds.Y + 0.8f * bounds.Height));
            p.AddLine(points[0], points[1]);
            p.AddLine(points[1], points[2]);
            p.AddBezier(points[2], endPoint2, endPoint1, points[3]);
            p.AddLine(points[3], points[0]);
            p.CloseFigure();
            buce.FillPath(brush, p);
            p.Dispose();
            //Draw the left side
            GraphicsPath ps1 = new GraphicsPath();
            PointF[] points1 = new PointF[6];
            // The bands use buci.GetWidth() and GetHeight() rather than the rectangle size used
            // for the body, and their lower edge sits 0.66 of that height below the top.
            points1[0] = new PointF(bucl + sideWidth, bucm + 2 * lidHeight);
            points1[1] = new PointF(bucl + sideWidth, bucm + lidHeight);
            points1[2] = new PointF(bucl + buci.GetWidth() - sideWidth, bucm + lidHeight);
            points1[3] = new PointF(bucl + buci.GetWidth() - sideWidth, bucm + lidHeight + 0.66f * buci.GetHeight());
            points1[4] = new PointF(bucl + buci.GetWidth() - 2 * sideWidth, bucm + lidHeight + 0.66f * buci.GetHeight());
            points1[5] = new PointF(bucl + buci.GetWidth() - 2 * sideWidth, bucm + 2 * lidHeight);
            ps1.AddPolygon(points1);
            buce.FillPath(brush, ps1);
            ps1.Dispose();
            //Draw the upper side
            GraphicsPath ps = new GraphicsPath();
            PointF[] points2 = new PointF[6];
            points2[0] = new PointF(bucl + 2 * sideWidth, bucm + lidHeight);
            points2[1] = new PointF(bucl + 2 * sideWidth, bucm);
            points2[2] = new PointF(bucl + buci.GetWidth(), bucm);
            points2[3] = new PointF(bucl + buci.GetWidth(), bucm + 0.66f * buci.GetHeight());
            points2[4] = new PointF(bucl + buci.GetWidth() - sideWidth, bucm + 0.66f * buci.GetHeight());
            points2[5] = new PointF(bucl + buci.GetWidth() - sideWidth, bucm + lidHeight);
            ps.AddPolygon(points2);
            buce.FillPath(brush, ps);
            ps.Dispose();
        }

        #endregion

        #region outline

        // Repeats the fill geometry point for point, so a change to one block must be made to the
        // other; it runs after the fill so the lines sit on top, and it is skipped when bera() is
        // true.
        if (!buci.GetRightHandle().bera())
        {
            GraphicsPath p = new GraphicsPath();
            PointF[] points = new PointF[4];
            points[0] = new PointF(bounds.X, bounds.Y);
            points[1] = new PointF((bounds.X + bounds.Width), bounds.Y);
            points[2] = new PointF((bounds.X + bounds.Width), (bounds.Y + 0.8f * bounds.Height));
            points[3] = new PointF(bounds.X, (bounds.Y + 0.93f * bounds.Height));

            PointF endPoint1 = new PointF((bounds.X + bounds.Width / 2), (bounds.Y + bounds.Height * 1.13f));
            PointF endPoint2 = new PointF((bounds.X + bounds.Width / 2), (bounds.Y + 0.8f * bounds.Height));
            p.AddLine(points[0], points[1]);
            p.AddLine(points[1], points[2]);
            p.AddBezier(points[2], endPoint2, endPoint1, points[3]);
            p.AddLine(points[3], points[0]);
            p.CloseFigure();
            buce.DrawPath(pen, p);
            p.Dispose();
            //Draw the left side
            GraphicsPath p1 = new GraphicsPath();
            PointF[] points1 = new PointF[6];
            points1[0] = new PointF(bucl + sideWidth, bucm + 2 * lidHeight);
            points1[1] = new PointF(bucl + sideWidth, bucm + lidHeight);
            points1[2] = new PointF(bucl + buci.GetWidth() - sideWidth, bucm + lidHeight);
            points1[3] = new PointF(bucl + buci.GetWidth() - sideWidth, bucm + lidHeight + 0.66f * buci.GetHeight());
            points1[4] = new PointF(bucl + buci.GetWidth() - 2 * sideWidth, bucm + lidHeight + 0.66f * buci.GetHeight());
            points1[5] = new PointF(bucl + buci.GetWidth() - 2 * sideWidth, bucm + 2 * lidHeight);
            p1.AddPolygon(points1);
            buce.DrawPath(pen, p1);
            p1.Dispose();
            //Draw the upper side
            GraphicsPath p2 = new GraphicsPath();
            PointF[] points2 = new PointF[6];
            points2[0] = new PointF(bucl + 2 * sideWidth, bucm + lidHeight);
            points2[1] = new PointF(bucl + 2 * sideWidth, bucm);
            points2[2] = new PointF(bucl + buci.GetWidth(), bucm);
            points2[3] = new PointF(bucl + buci.GetWidth(), bucm + 0.66f * buci.GetHeight());
            points2[4] = new PointF(bucl + buci.GetWidth() - sideWidth, bucm + 0.66f * buci.GetHeight());
            points2[5] = new PointF(bucl + buci.GetWidth() - sideWidth, bucm + lidHeight);
            p2.AddPolygon(points2);
            buce.DrawPath(pen, p2);
            p2.Dispose();
        }
        #endregion

        base.lef();

        buce.RestoreState(state);
        brush.Dispose();
        p0.Dispose();

        #endregion
    }

    internal override void SetBounds(RectangleF bounds)
    {
        bounds = ShrinkBounds(bounds);
        base.SetBounds(bounds);
    }

    private RectangleF ShrinkBounds(RectangleF outer)
    {
        float newX = outer.X;
        float newY = outer.Y + 2 * lidHeight;

        // With the example insets, a 100 × 50 box keeps its X and becomes 85.2 × 35.8, starting
        // 9.2 lower, because the height is first cut to 90%.
        return new RectangleF(newX, newY, outer.Width - 2 * sideWidth, outer.Height * 0.9f - 2 * lidHeight);
    }
}
