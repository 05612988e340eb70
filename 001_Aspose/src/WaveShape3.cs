/*
 * Draws a wave-edged shape. BuildWavePath builds a closed path whose top and bottom edges are each
 * two cubic Bezier arcs, with wave height and horizontal offset taken from the frame's adjust
 * values or defaults. The bottom edge is the top edge turned 180 degrees about the center.
 * Building the path also stores the text rectangle that GetTextBounds returns.
 * CalculateAdjustedPoints derives four points from bounds and geometry alone.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;

internal sealed class WaveShape3 : ShapeBase
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private RectangleF pdfrenderinfo;

    internal WaveShape3(RenderContext renderInfo, float x, float y, ShapeOptions2 sh) : base(renderInfo, x, y, (ShapeObject) sh)
    {
        this.pdfrenderinfo = new RectangleF(x, y, sh.GetRectangle().Width, sh.GetRectangle().Height);
    }

    /// <summary>
    /// layoutArea is not used; the path comes from the shape's own position and size.
    /// </summary>
    internal override GraphicsPath BuildOutlinePath(RectangleF layoutArea)
    {
        float left = Shape.GetLeft();
        float top = Shape.GetTop();
        float Width = Shape.GetWidth();
        float Height = Shape.GetHeight();
        return this.BuildWavePath(left, top, Width, Height);
    }

    public GraphicsPath BuildWavePath(float x, float y, float width, float height)
    {
        GraphicsPath gp = new GraphicsPath();
        float amplitude = 0f;
        float shift = 0f;
        // With two or more adjust values, amplitude and shift are scaled by height and width and
        // divided by AdjustScale; otherwise amplitude is 6.52% of height and shift is 0, e.g.
        // height 200 gives 13.04.
        if (Shape.GetFrame() != null)
        {
            if (Shape.GetFrame().AdjustValues.Count > 1)
            {
                amplitude = System.Convert.ToSingle(Shape.GetFrame().AdjustValues[0]) * height / AdjustScale;
                shift = System.Convert.ToSingle(Shape.GetFrame().AdjustValues[1]) * width / AdjustScale;
            }
            else
            {
                amplitude = 6520f * height / 100000f;
                shift = 0f * width / 100000f;
            }
        }
        else
        {
            amplitude = 6520f * height / 100000f;
            shift = 0f * width / 100000f;
        }

        // Each wave spans width minus twice |shift|: width 100 and shift 10 give 80, with the top
        // wave over x..x+80 and the bottom over x+20..x+100 in the first branch.
        float waveWidth = width - 2f * Math.Abs(shift);
        // When the two flags differ, the else branches draw the horizontal mirror image, with the
        // top wave on the other side of the offset and traced right to left.
        if (Shape.IsPrinted() == Shape.IsLocked2())
        {
            if (shift >= 0f)
            {
                // Each arc starts and ends one amplitude below the top edge, with control points
                // two amplitudes above and four below it.
                gp.AddBezier(x, y + amplitude,
                    x + waveWidth / 4f, y - 2f * amplitude,
                    x + waveWidth / 4f, y + 4f * amplitude,
                    x + waveWidth / 2f, y + amplitude);
                gp.AddBezier(x + waveWidth / 2f, y + amplitude,
                    x + waveWidth / 2f + waveWidth / 4f, y - 2f * amplitude,
                    x + waveWidth / 2f + waveWidth / 4f, y + 4f * amplitude,
                    x + waveWidth, y + amplitude);
                // Bottom arcs run right to left with negated vertical offsets, turning the top
                // edge 180 degrees; GraphicsPath joins the second arc's end to this start with a
                // straight line, forming the right side.
                gp.AddBezier(x + width, y + height - amplitude,
                    x + 2f * Math.Abs(shift) + 3f * waveWidth / 4f, y + height + 2f * amplitude,
                    x + 2f * Math.Abs(shift) + 3f * waveWidth / 4f, y + height - 4f * amplitude,
                    x + 2f * Math.Abs(shift) + waveWidth / 2f, y + height - amplitude);
                gp.AddBezier(x + 2f * Math.Abs(shift) + waveWidth / 2f, y + height - amplitude,
                    x + 2f * Math.Abs(shift) + waveWidth / 4f, y + height + 2f * amplitude,
                    x + 2f * Math.Abs(shift) + waveWidth / 4f, y + height - 4f * amplitude,
                    x + 2f * Math.Abs(shift), y + height - amplitude);
                // Closing adds the straight left side back to the starting point.
                gp.CloseFigure();
                // The text rectangle is inset two amplitudes top and bottom: height 200 with
                // amplitude 13.04 starts 26.08 down and is 147.84 tall.
                this.pdfrenderinfo = new RectangleF(x, y + amplitude * 2f, waveWidth, height - amplitude * 4f);
            }
            else
            {
                // A negative shift swaps the offsets: the top wave starts 2|shift| in and the
                // bottom wave ends at x.
                gp.AddBezier(x + 2f * Math.Abs(shift), y + amplitude,
                    x + 2f * Math.Abs(shift) + waveWidth / 4f, y - 2f * amplitude,
                    x + 2f * Math.Abs(shift) + waveWidth / 4f, y + 4f * amplitude,
                    x + 2f * Math.Abs(shift) + waveWidth / 2f, y + amplitude);
                gp.AddBezier(x + 2f * Math.Abs(shift) + waveWidth / 2f, y + amplitude,
                    x + 2f * Math.Abs(shift) + waveWidth / 2f + waveWidth / 4f, y - 2f * amplitude,
                    x + 2f * Math.Abs(shift) + waveWidth / 2f + waveWidth / 4f, y + 4f * amplitude,
                    x + width, y + amplitude);
                gp.AddBezier(x + waveWidth, y + height - amplitude,
                    x + 3f * waveWidth / 4f, y + height + 2f * amplitude,
                    x + 3f * waveWidth / 4f, y + height - 4f * amplitude,
                    x + waveWidth / 2f, y + height - amplitude);
                gp.AddBezier(x + waveWidth / 2f, y + height - amplitude,
                    x + waveWidth / 4f, y + height + 2f * amplitude,
                    x + waveWidth / 4f, y + height - 4f * amplitude,
                    x, y + height - amplitude);
                gp.CloseFigure();
                this.pdfrenderinfo = new RectangleF(x + 2f * Math.Abs(shift), y + amplitude * 2f, waveWidth, height - amplitude * 4f);
            }
        }
        else if (shift >= 0f)
        {
            gp.AddBezier(x + width, y + amplitude,
                x + 2f * Math.Abs(shift) + 3f * waveWidth / 4f, y - 2f * amplitude,
                x + 2f * Math.Abs(shift) + 3f * waveWidth / 4f, y + 4f * amplitude,
                x + 2f * Math.Abs(shift) + waveWidth / 2f, y + amplitude);
            gp.AddBezier(x + 2f * Math.Abs(shift) + waveWidth / 2f, y + amplitude,
                x + 2f * Math.Abs(shift) + waveWidth / 4f, y - 2f * amplitude,
                x + 2f * Math.Abs(shift) + waveWidth / 4f, y + 4f * amplitude,
                x + 2f * Math.Abs(shift), y + amplitude);
            gp.AddBezier(x, y + height - amplitude,
                x + waveWidth / 4f, y + height + 2f * amplitude,
                x + waveWidth / 4f, y + height - 4f * amplitude,
                x + waveWidth / 2f, y + height - amplitude);
            gp.AddBezier(x + waveWidth / 2f, y + height - amplitude,
                x + 3f * waveWidth / 4f, y + height + 2f * amplitude,
                x + 3f * waveWidth / 4f, y + height - 4f * amplitude,
                x + waveWidth, y + height - amplitude);
            gp.CloseFigure();
            // In every branch the text rectangle's left edge matches the top wave's left end.
            this.pdfrenderinfo = new RectangleF(x + 2f * Math.Abs(shift), y + amplitude * 2f, waveWidth, height - amplitude * 4f);
        }
        else
        {
            gp.AddBezier(x + waveWidth, y + amplitude,
                x + 3f * waveWidth / 4f, y - 2f * amplitude,
                x + 3f * waveWidth / 4f, y + 4f * amplitude,
                x + waveWidth / 2f, y + amplitude);
            gp.AddBezier(x + waveWidth / 2f, y + amplitude,
                x + waveWidth / 4f, y - 2f * amplitude,
                x + waveWidth / 4f, y + 4f * amplitude,
                x, y + amplitude);
            gp.AddBezier(x + 2f * Math.Abs(shift), y + height - amplitude,
                x + 2f * Math.Abs(shift) + waveWidth / 4f, y + height + 2f * amplitude,
                x + 2f * Math.Abs(shift) + waveWidth / 4f, y + height - 4f * amplitude,
                x + 2f * Math.Abs(shift) + waveWidth / 2f, y + height - amplitude);
            gp.AddBezier(x + 2f * Math.Abs(shift) + waveWidth / 2f, y + height - amplitude,
                x + 2f * Math.Abs(shift) + 3f * waveWidth / 4f, y + height + 2f * amplitude,
                x + 2f * Math.Abs(shift) + 3f * waveWidth / 4f, y + height - 4f * amplitude,
                x + width, y + height - amplitude);
            gp.CloseFigure();
            this.pdfrenderinfo = new RectangleF(x, y + amplitude * 2f, waveWidth, height - amplitude * 4f);
        }

        return gp;
    }

    /// <summary>
    /// layoutArea is ignored; this is whatever the last BuildWavePath stored, or the constructor's
    /// rectangle if no path was built yet.
    /// </summary>
    internal override RectangleF GetTextBounds(RectangleF layoutArea)
    {
        return this.pdfrenderinfo;
    }

    /// <summary>
    /// Returns top-center, left-middle, bottom-center and right-middle points moved by shift and
    /// amplitude, with adjust values used directly and no AdjustScale division. Bounds (0, 0, 100,
    /// 200) without geometry give (50, 13.04), (0, 100), (50, 186.96), (100, 100).
    /// </summary>
    internal static PointF[] CalculateAdjustedPoints(RectangleF bounds, Geometry geometry)
    {
        float shift, height;
        float width = bounds.Width;
        height = bounds.Height;
        float amplitude;
        float left = bounds.X;
        float top = bounds.Y;
        float centerX, centerY;
        float right = bounds.X + width;
        float bottom = bounds.Y + height;
        centerX = left + width / 2f;
        centerY = top + height / 2f;
        amplitude = height * 0.0652f;
        shift = 0f;
        // Without geometry or with fewer than two adjust values, amplitude stays 6.52% of height
        // and shift stays 0.
        if (geometry != null && geometry.ShapeAdjustValues.Count > 1)
        {
            amplitude = height * (float)geometry.ShapeAdjustValues[0].Value;
            shift = width * (float)geometry.ShapeAdjustValues[1].Value;
        }
        return new PointF[]
        {
            new PointF(centerX + shift, top + amplitude),
            new PointF(left + shift, centerY),
            new PointF(centerX - shift, bottom - amplitude),
            new PointF(right - shift, centerY)
        };
    }
}
