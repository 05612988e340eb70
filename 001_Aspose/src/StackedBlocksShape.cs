/*
 * Draws a horizontal bar with a circle centred above it and another below it, and computes a
 * four-point outline for the same shape. Draw takes the bar height, gap and circle radius from
 * three adjust values in RenderContext2's frame, or from built-in defaults. It scales them by the
 * shorter side and ShapeScale, then fills and strokes the shapes on GraphicsCanvas inside a saved
 * graphics state. ComputeOutlinePoints repeats this geometry using Geometry adjust values given as
 * plain fractions.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class StackedBlocksShape : ShapeBase
{
    internal override void Draw()
    {
        // o becomes the bar height, v the gap between the bar and each circle, and i the circle
        // radius; fc multiplies only v.
        float o = 0, v = 0, i = 0, fc = 1;
        if (RenderContext2.GetFrame() != null)
        {
            // buyr is read at indexes 0 to 2 only when it holds at least three values.
            // fc is 1, so v is unscaled.
            if (RenderContext2.GetFrame().buyr.Count > 2)
            {
                o = Math.Min(RenderContext2.GetWidth(), RenderContext2.GetHeight()) * System.Convert.ToSingle(RenderContext2.GetFrame().buyr[0]) / ShapeScale;
                v = Math.Min(RenderContext2.GetWidth(), RenderContext2.GetHeight()) * System.Convert.ToSingle(RenderContext2.GetFrame().buyr[1]) / ShapeScale * fc;
                i = Math.Min(RenderContext2.GetWidth(), RenderContext2.GetHeight()) * System.Convert.ToSingle(RenderContext2.GetFrame().buyr[2]) / ShapeScale;
            }
            else
            {
                // Defaults used when the frame holds fewer than three adjust values; the branch
                // below repeats them for a missing frame.
                o = Math.Min(RenderContext2.GetWidth(), RenderContext2.GetHeight()) * 23520f / ShapeScale;
                v = Math.Min(RenderContext2.GetWidth(), RenderContext2.GetHeight()) * 2930f / ShapeScale;
                i = Math.Min(RenderContext2.GetWidth(), RenderContext2.GetHeight()) * 11760f / ShapeScale;
            }
        }
        else
        {
            o = Math.Min(RenderContext2.GetWidth(), RenderContext2.GetHeight()) * 23520f / ShapeScale;
            v = Math.Min(RenderContext2.GetWidth(), RenderContext2.GetHeight()) * 2930f / ShapeScale;
            i = Math.Min(RenderContext2.GetWidth(), RenderContext2.GetHeight()) * 11760f / ShapeScale;
        }

        // t is the circle diameter, and the full stack height is h + 2t + 2*side, which the circle
        // positions below centre vertically.
        float t = 2 * i, h = o, side = v;
        float r = i;
        // The state saved before switching on antialiasing is restored at the end, so the
        // smoothing change does not carry over to later drawing.
        GraphicsState s = GraphicsCanvas.Save();
        GraphicsCanvas.ApplySmoothing(SmoothingMode.AntiAlias, true);

        // The bar spans 73% of the rectangle width starting 13.5% in, which leaves equal 13.5%
        // margins on both sides, and is centred vertically.
        RectangleF rect = new RectangleF(bucl + 0.135f * (RenderContext2.GetRectangle().Width), bucm + (RenderContext2.GetRectangle().Height - h) / 2, 0.73f * RenderContext2.GetRectangle().Width, h);
        System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
        path.AddRectangle(rect);
        Brush brush = ShapeGeometry.CreateFillBrush(RenderContext2.GetLeftHandle(), path);
        LinePen pen = ShapeGeometry.CreatePen(RenderContext2.GetRightHandle());
        GraphicsCanvas.FillRectangle(brush, rect);
        GraphicsCanvas.DrawRectangle(pen, bucl + 0.135f * (RenderContext2.GetRectangle().Width), bucm + (RenderContext2.GetRectangle().Height - h) / 2, 0.73f * RenderContext2.GetRectangle().Width, h);
        // Top circle: a left edge of W/2 - r centres it horizontally, and its top is the margin
        // above the whole stack. Because margin + t = (H - h)/2 - side, its bottom sits exactly
        // side above the bar.
        GraphicsCanvas.FillEllipse(brush, bucl + RenderContext2.GetRectangle().Width / 2 - r, bucm + (RenderContext2.GetRectangle().Height - (h + t * 2 + side * 2)) / 2, t, t);
        GraphicsCanvas.DrawEllipse(pen, bucl + RenderContext2.GetRectangle().Width / 2 - r, bucm + (RenderContext2.GetRectangle().Height - (h + t * 2 + side * 2)) / 2, t, t);
        // The bottom circle mirrors the top one: H - t - margin puts its lower edge on the stack's
        // bottom margin.
        GraphicsCanvas.FillEllipse(brush, bucl + RenderContext2.GetRectangle().Width / 2 - r, bucm + RenderContext2.GetRectangle().Height - t - ((RenderContext2.GetRectangle().Height - (h + t * 2 + side * 2)) / 2), t, t);
        GraphicsCanvas.DrawEllipse(pen, bucl + RenderContext2.GetRectangle().Width / 2 - r, bucm + RenderContext2.GetRectangle().Height - t - ((RenderContext2.GetRectangle().Height - (h + t * 2 + side * 2)) / 2), t, t);


        lyf(rect);
        brush.Dispose();
        path.Dispose();
        GraphicsCanvas.RestoreState(s);
    }

    internal StackedBlocksShape(RenderContext c, float e, float g, ShapeOptions2 i)  : base(c,e,g,i )
    {
    }

    /// <summary>
    /// Uses the same geometry as Draw, but adjust values are direct fractions (0.2352 etc.). A
    /// list is read only when it holds at least three. The points run right bar end, bottom of stack, left
    /// bar end, top of stack.
    /// </summary>
    internal static PointF[] ComputeOutlinePoints(RectangleF c, Aspose.Cells.Drawing.Geometry e)
    {
        // Example for a 200 by 100 rectangle at the origin with no adjust list: h = 100, i =
        // 23.52, r1 = 2.93, z = 11.76 and k2 = 27. Half the stack height is (23.52 + 47.04 + 5.86)
        // / 2 = 38.21, giving points (173, 50), (100, 88.21), (27, 50) and (100, 11.79).
        float o = c.X, q = c.Y, m = c.Width, p = c.Height, j = c.X + c.Width, k = c.Y + c.Height, o1, k1, h, i, r1, z, k2;
        o1 = o + c.Width / 2;
        k1 = q + c.Height / 2;
        h = System.Math.Min(m, p);
        i = h * 0.2352f;
        r1 = h * 0.0293f;
        z = h * 0.1176f;
        if (e != null && e.ShapeAdjustValues.Count > 2)
        {
            i = h * (float)e.ShapeAdjustValues[0].Value;
            r1 = h * (float)e.ShapeAdjustValues[1].Value;
            z = h * (float)e.ShapeAdjustValues[2].Value;
        }
        k2 = m * 0.135f;
        // m2 is the circle diameter, n2 the bar height and o2 the gap, matching t, h and side in
        // Draw.
        float m2 = 2 * z, n2, o2;
        n2 = i;
        o2 = r1;
        PointF[] p2 = new PointF[4] {
            new PointF(j - k2, k1),
            new PointF(o1,k1 + (n2+m2*2+o2*2) / 2),
            new PointF(o+k2,k1),
            new PointF(o1,k1-(n2+m2*2+o2*2) / 2)
        };
        return p2;
    }
}
