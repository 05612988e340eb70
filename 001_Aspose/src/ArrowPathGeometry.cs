/*
 * Builds the outline of two horizontal bars crossed by one slanted stroke. The constructor caches
 * a starting bounds rectangle and may mirror the canvas. BuildPath reads three adjust values (bar
 * thickness, slant angle and gap between the bars), derives twenty outline points and replaces the
 * cached bounds, which GetBounds returns. ComputeArrowPoints is a standalone static helper. It
 * derives six points from a Geometry's adjust values, using the same inset and vertical centring
 * rules.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;

internal sealed class ArrowPathGeometry : ShapeBase
{
    /// <summary>
    /// Starts as the constructor's position and rectangle size, then holds the rectangle from the
    /// latest BuildPath call.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private RectangleF bounds;

    internal ArrowPathGeometry(RenderContext c, float e, float g, ShapeOptions2 i) : base(c, e, g, i)
    {
        this.bounds = new RectangleF(e, g, (float)i.GetRectangle().Width, (float)i.GetRectangle().Height);
        // Only the values 2, 3 and 4 change the canvas. Each one restores the canvas before
        // multiplying in a mirror matrix, and any other value leaves the transform as it is.
        switch (base.RenderContext2.xau)
        {
            case 4:
            {
                // Maps x to width minus x, a horizontal mirror within the context bounds. For a
                // width of 100, x = 30 lands at 70.
                Matrix matrix = new Matrix(-1f, 0f, 0f, 1f, (float)base.RenderContext2.GetBounds().Width, 0f);
                base.GraphicsCanvas.Restore();
                base.GraphicsCanvas.MultiplyTransform(matrix);
                break;
            }
            case 2:
            {
                // Maps y to height minus y, a vertical mirror.
                Matrix matrix2 = new Matrix(1f, 0f, 0f, -1f, 0f, (float)base.RenderContext2.GetBounds().Height);
                base.GraphicsCanvas.Restore();
                base.GraphicsCanvas.MultiplyTransform(matrix2);
                break;
            }
            case 3:
            {
                // Negates both axes and shifts by width and height, so it mirrors in both
                // directions at once.
                Matrix matrix3 = new Matrix(-1f, 0f, 0f, -1f, (float)base.RenderContext2.GetBounds().Width, (float)base.RenderContext2.GetBounds().Height);
                base.GraphicsCanvas.Restore();
                base.GraphicsCanvas.MultiplyTransform(matrix3);
                break;
            }
        }
    }

    internal override GraphicsPath BuildPath(RectangleF c)
    {
        GraphicsPath graphicsPath = new GraphicsPath();
        float num2 = 0f;
        float num = 0f;
        float num3 = 0f;
        if (base.RenderContext2.GetFrame() != null)
        {
            // The adjust list is used only with at least three entries, because indexes 0 to 2 are
            // read.
            if (base.RenderContext2.GetFrame().buyr.Count > 2)
            {
                // Thickness and gap scale the context height by the adjust entry divided by
                // ShapeScale.
                num2 = (base.RenderContext2.GetHeight() * Convert.ToSingle(base.RenderContext2.GetFrame().buyr[0]) / base.ShapeScale);
                num = (Convert.ToSingle(base.RenderContext2.GetFrame().buyr[1]) / 60000f);
                num3 = (base.RenderContext2.GetHeight() * Convert.ToSingle(base.RenderContext2.GetFrame().buyr[2]) / base.ShapeScale);
            }
            else
            {
                // These fallbacks apply both when the list is too short and when there is no
                // frame: 23520 and 11759 over ShapeScale for thickness and gap, and an angle of
                // 110.
                num2 = (base.RenderContext2.GetHeight() * 23520f / base.ShapeScale);
                num = 110f;
                num3 = (base.RenderContext2.GetHeight() * 11759f / base.ShapeScale);
            }
        }
        else
        {
            num2 = (base.RenderContext2.GetHeight() * 23520f / base.ShapeScale);
            num = 110f;
            num3 = (base.RenderContext2.GetHeight() * 11759f / base.ShapeScale);
        }
        float num4 = 0f;
        // An angle of 90 or more is replaced by 180 minus the angle, so 110 becomes 70. The flag
        // keeps which way the stroke leans, and both branches below depend on it.
        bool flag = num < 90f;
        if (flag)
        {
            num4 = (float)AngleConverter2.ToRadians(num);
        }
        else
        {
            num4 = (float)AngleConverter2.ToRadians(180f - num);
        }
        // The bars run from 13.5% of the width in from the left to the same distance from the
        // right. For a width of 200, that is x = 27 to x = 173.
        float num5 = 0.135f * c.Width;
        float num6 = c.Width - num5;
        // This vertical margin centres both bars and the gap. With height 100, thickness 20 and
        // gap 10 it is (100 - 40 - 10) / 2 = 25, so the bars cover y 25 to 45 and 55 to 75, and
        // num10 is 75. The margin uses c.Height, while thickness and gap were scaled from the
        // context height.
        float num7 = (c.Height - num2 * 2f - num3) / 2f;
        float num8 = 0f;
        float num9 = 0f;
        float num10 = c.Height - num7;
        // These are the horizontal and vertical parts of the stroke's thickness at the slant
        // angle: thickness times cosine, and thickness times sine.
        num8 = (float)(num2 * Math.Cos((double)num4));
        num9 = (float)(num2 * Math.Sin((double)num4));
        float num11 = 0f;
        float num12 = 0f;
        // num12 is the part of the top margin below num8, and num11 is the horizontal run of that
        // drop along the slant.
        num12 = num7 - num8;
        num11 = (float)(num12 / Math.Tan((double)num4));
        float num13 = 0f;
        // num13 is the height minus the margin, divided by the tangent. num14 then centres the
        // combined run num9 + num13 across the width.
        num13 = (float)((c.Height - num7) / Math.Tan((double)num4));
        float num14 = (c.Width - num9 - num13) / 2f;
        PointF[] array = new PointF[20];
        float num15 = 0f;
        float num16 = 0f;
        float num17 = 0f;
        float num18 = 0f;
        float num19 = 0f;
        float num20 = 0f;
        float num21 = 0f;
        float num22 = 0f;
        float num23 = 0f;
        // Each point where the stroke crosses a bar edge is found by dividing that edge's vertical
        // drop by the tangent. The two branches take the drops in opposite order because the
        // stroke leans the other way.
        if (flag)
        {
            num15 = c.Width - num14 - (num2 * 2f + num3 + num12) / (float)Math.Tan((double)num4);
            num16 = c.Width - num14 - (num12 + num2 + num3) / (float)Math.Tan((double)num4);
            num17 = c.Width - num14 - (num12 + num2) / (float)Math.Tan((double)num4);
            num18 = c.Width - num14 - num12 / (float)Math.Tan((double)num4);
            num19 = c.Width - num14;
            num20 = (num12 + 2f * num2 + num3) / (float)Math.Tan((double)num4) + num14;
            num21 = (num12 + num2 * 2f + num3) / (float)Math.Tan((double)num4) + num14;
            num23 = (num12 + num2 + num3) / (float)Math.Tan((double)num4) + num14;
            num22 = (num12 + num2) / (float)Math.Tan((double)num4) + num14;
        }
        else
        {
            num15 = c.Width - num14 - num11;
            num16 = c.Width - num14 - (num12 + num2) / (float)Math.Tan((double)num4);
            num17 = c.Width - num14 - (num12 + num2 + num3) / (float)Math.Tan((double)num4);
            num18 = c.Width - num14 - (num12 + num2 * 2f + num3) / (float)Math.Tan((double)num4);
            num19 = c.Width - num14 - (num12 + num2 * 2f + num3 + num7) / (float)Math.Tan((double)num4);
            num21 = (num12 + num2 * 2f + num3) / (float)Math.Tan((double)num4) + num14;
            num23 = (num12 + num2) / (float)Math.Tan((double)num4) + num14;
            num22 = (num12 + num2 + num3) / (float)Math.Tan((double)num4) + num14;
        }
        // A thickness of zero or less adds no figure. The array then stays all zeros, so the
        // bounds below become an empty rectangle at the origin.
        if (!(num2 <= 0f))
        {
            if (flag)
            {
                // The points start at the left end of the top bar and go across to the stroke,
                // over the top of the stroke, to the right end of the top bar, and round both
                // bars' right ends. They then go down the stroke to the bottom, back along the
                // second bar and up the left ends. Every point is offset by bucl and bucm.
                array[0] = new PointF((float)base.bucl + num5, (float)base.bucm + num7);
                array[1] = new PointF((float)base.bucl + num14 + num11, (float)base.bucm + num7);
                array[2] = new PointF((float)base.bucl + num14, (float)base.bucm + num8);
                array[3] = new PointF((float)base.bucl + num14 + num9, (float)base.bucm);
                array[4] = new PointF((float)base.bucl + num15 + num11, (float)base.bucm + num7);
                array[5] = new PointF((float)base.bucl + num6, (float)base.bucm + num7);
                array[6] = new PointF((float)base.bucl + num6, (float)base.bucm + num7 + num2);
                array[7] = new PointF((float)base.bucl + num16 + num11, (float)base.bucm + num7 + num2);
                array[8] = new PointF((float)base.bucl + num17 + num11, (float)base.bucm + num7 + num2 + num3);
                array[9] = new PointF((float)base.bucl + num6, (float)base.bucm + num7 + num2 + num3);
                array[10] = new PointF((float)base.bucl + num6, (float)base.bucm + num7 + 2f * num2 + num3);
                array[11] = new PointF((float)base.bucl + num18 + num11, (float)base.bucm + num7 + 2f * num2 + num3);
                array[12] = new PointF((float)base.bucl + num19 + num11, (float)base.bucm + c.Height - num8);
                array[13] = new PointF((float)base.bucl + c.Width - num14 - num9 + num11, (float)base.bucm + c.Height);
                array[14] = new PointF((float)base.bucl + num20, (float)base.bucm + num10);
                array[15] = new PointF((float)base.bucl + num5, (float)base.bucm + num10);
                array[16] = new PointF((float)base.bucl + num5, (float)base.bucm + num7 + num2 + num3);
                array[17] = new PointF((float)base.bucl + num23, (float)base.bucm + num7 + num2 + num3);
                array[18] = new PointF((float)base.bucl + num22, (float)base.bucm + num7 + num2);
                array[19] = new PointF((float)base.bucl + num5, (float)base.bucm + num7 + num2);
            }
            else
            {
                array[0] = new PointF((float)base.bucl + num5, (float)base.bucm + num7);
                array[1] = new PointF((float)base.bucl + num21 - num11, (float)base.bucm + num7);
                array[2] = new PointF((float)base.bucl + num14 + num13, (float)base.bucm);
                array[3] = new PointF((float)base.bucl + num14 + num13 + num9, (float)base.bucm + num8);
                array[4] = new PointF((float)base.bucl + num15, (float)base.bucm + num7);
                array[5] = new PointF((float)base.bucl + num6, (float)base.bucm + num7);
                array[6] = new PointF((float)base.bucl + num6, (float)base.bucm + num7 + num2);
                array[7] = new PointF((float)base.bucl + num16, (float)base.bucm + num7 + num2);
                array[8] = new PointF((float)base.bucl + num17, (float)base.bucm + num7 + num2 + num3);
                array[9] = new PointF((float)base.bucl + num6, (float)base.bucm + num7 + num2 + num3);
                array[10] = new PointF((float)base.bucl + num6, (float)base.bucm + num7 + 2f * num2 + num3);
                array[11] = new PointF((float)base.bucl + num18, (float)base.bucm + num7 + 2f * num2 + num3);
                array[12] = new PointF((float)base.bucl + num19, (float)base.bucm + c.Height);
                array[13] = new PointF((float)base.bucl + num14 - num11, (float)base.bucm + c.Height - num8);
                array[14] = new PointF((float)base.bucl + num14, (float)base.bucm + num10);
                array[15] = new PointF((float)base.bucl + num5, (float)base.bucm + num10);
                array[16] = new PointF((float)base.bucl + num5, (float)base.bucm + num7 + num2 + num3);
                array[17] = new PointF((float)base.bucl + num23 - num11, (float)base.bucm + num7 + num2 + num3);
                array[18] = new PointF((float)base.bucl + num22 - num11, (float)base.bucm + num7 + num2);
                array[19] = new PointF((float)base.bucl + num5, (float)base.bucm + num7 + num2);
            }
            graphicsPath.AddLine(array[0], array[1]);
            graphicsPath.AddLine(array[1], array[2]);
            graphicsPath.AddLine(array[2], array[3]);
            graphicsPath.AddLine(array[3], array[4]);
            graphicsPath.AddLine(array[4], array[5]);
            graphicsPath.AddLine(array[5], array[6]);
            graphicsPath.AddLine(array[6], array[7]);
            graphicsPath.AddLine(array[7], array[8]);
            graphicsPath.AddLine(array[8], array[9]);
            graphicsPath.AddLine(array[9], array[10]);
            graphicsPath.AddLine(array[10], array[11]);
            graphicsPath.AddLine(array[11], array[12]);
            graphicsPath.AddLine(array[12], array[13]);
            graphicsPath.AddLine(array[13], array[14]);
            graphicsPath.AddLine(array[15], array[16]);
            graphicsPath.AddLine(array[16], array[17]);
            graphicsPath.AddLine(array[17], array[18]);
            graphicsPath.AddLine(array[18], array[19]);
            graphicsPath.AddLine(array[19], array[0]);
            graphicsPath.CloseFigure();
        }
        // The bounds cover only the bar area, from point 0 to the top bar's right end and down to
        // the second bar's bottom edge, without the stroke's overhang. With the numbers above,
        // that is 146 wide and 50 high.
        this.bounds = new RectangleF(array[0].X, array[0].Y, array[5].X - array[0].X, array[15].Y - array[0].Y);
        return graphicsPath;
    }

    /// <summary>
    /// Ignores c and returns the cached rectangle, so the result depends on whether BuildPath has
    /// run since construction.
    /// </summary>
    internal override RectangleF GetBounds(RectangleF c)
    {
        return this.bounds;
    }

    /// <summary>
    /// Needs no instance. When e is null or has fewer than three values, it uses 0.2352 and 0.1176
    /// of the height and an angle of 110.
    /// </summary>
    internal static PointF[] ComputeArrowPoints(RectangleF c, Geometry e)
    {
        float x = c.X;
        float y = c.Y;
        float right = c.X + c.Width;
        float bottom = c.Y + c.Height;
        float num5 = x + c.Width / 2f;
        float height = c.Height;
        float num6 = height * 0.2352f;
        float num8 = 110f;
        float num7 = height * 0.1176f;
        // Ratios are read straight from Value, and only the angle goes through the /60000
        // conversion. The list is used only with three entries.
        if (e != null && e.ShapeAdjustValues.Count > 2)
        {
            num6 = height * (float)e.ShapeAdjustValues[0].Value;
            num8 = (float)e.ShapeAdjustValues[1].celi() / 60000f;
            num7 = height * (float)e.ShapeAdjustValues[2].Value;
        }
        float num9 = (float)AngleConverter2.ToRadians(num8);
        // Uses the same 13.5% inset and vertical centring as BuildPath, but the thickness here is
        // a plain fraction of the height.
        float num10 = c.Width * 0.135f;
        float num11 = (height - num6 * 2f - num7) / 2f;
        // num12 is half the height divided by the angle's tangent. With the default 110 the
        // tangent is about -2.75, so num12 is about -0.18 of the height. The bottom stroke point
        // then falls left of the centre and the top one right of it.
        float num12 = height / (float)Math.Tan((double)num9) / 2f;
        // The points are, in order: right end at the top bar's mid-height, right end at the second
        // bar's mid-height, stroke bottom, left end at the second bar, left end at the top bar,
        // and stroke top.
        return new PointF[6]
        {
            new PointF(right - num10, y + num11 + num6 / 2f),
            new PointF(right - num10, bottom - num11 - num6 / 2f),
            new PointF(num5 + num12, bottom - num12 / (float)Math.Tan((double)num9)),
            new PointF(x + num10, bottom - num11 - num6 / 2f),
            new PointF(x + num10, y + num11 + num6 / 2f),
            new PointF(num5 - num12, y + num12 / (float)Math.Tan((double)num9))
        };
    }
}
