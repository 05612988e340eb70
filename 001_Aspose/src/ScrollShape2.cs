/*
 * Draws a shape made of five GraphicsPath segments inside the shape rectangle: the body outline,
 * left and right end pieces with notches, and two open detail strokes near the bottom corners.
 * PaintFills fills and outlines the segments, then hands the text rectangle that segment 0
 * computed to the base class through ApplyBounds. BuildSegmentPath recomputes the roll height and
 * body half-width from the frame's adjust values on every call and stores them in fields.
 * BuildAdjustedPoints separately derives four points from a rectangle and optional geometry.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;

internal sealed class ScrollShape2 : ShapeBase
{
    /// <summary>
    /// Half the width of the central body; BuildSegmentPath takes half the shape width minus this
    /// value as the side inset.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private float bodyHalfWidth;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private float rollHeight;

    /// <summary>
    /// Starts as the options rectangle at the constructor's position and is replaced each time
    /// segment 0 is built.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private RectangleF textBounds;

    internal ScrollShape2(RenderContext context, float x, float y, ShapeOptions2 options) : base(context, x, y, options)
    {
        textBounds = new RectangleF(x, y, options.GetRectangle().Width, options.GetRectangle().Height);
    }

    /// <summary>
    /// Segments 0 to 2 are filled with the main brush and 3 and 4 with the fallback brush. Fills
    /// are skipped for a no-fill format and outlines for a no-line format, while textBounds is
    /// applied either way.
    /// </summary>
    internal override void PaintFills()
    {
        float left = RenderContext2.GetLeft();
        float top = RenderContext2.GetTop();
        float width = RenderContext2.GetWidth();
        float height = RenderContext2.GetHeight();
        RectangleF rect = new RectangleF(left, top, width, height);
        // This full bounding rectangle is only passed to the brush factories and is never drawn.
        GraphicsPath graphicsPath = new GraphicsPath();
        graphicsPath.AddRectangle(rect);
        Brush brush = ShapeGeometry.CreateFillBrush(RenderContext2.GetLeftHandle(), graphicsPath);
        Brush shadeBrush = ShapeGeometry.CreateFallbackBrush(RenderContext2.GetLeftHandle(), graphicsPath);
        LinePen pen = ShapeGeometry.CreatePen(RenderContext2.GetRightHandle());
        // Segment 0 has to be built here, because building it updates textBounds before
        // ApplyBounds runs.
        GraphicsPath path = BuildSegmentPath(left, top, width, height, 0);
        GraphicsPath path2 = BuildSegmentPath(left, top, width, height, 1);
        GraphicsPath path3 = BuildSegmentPath(left, top, width, height, 2);
        GraphicsPath path4 = BuildSegmentPath(left, top, width, height, 3);
        GraphicsPath path5 = BuildSegmentPath(left, top, width, height, 4);
        if (!RenderContext2.GetLeftHandle().IsNoFill())
        {
            GraphicsCanvas.FillPath(brush, path);
            GraphicsCanvas.FillPath(brush, path2);
            GraphicsCanvas.FillPath(brush, path3);
            GraphicsCanvas.FillPath(shadeBrush, path4);
            GraphicsCanvas.FillPath(shadeBrush, path5);
        }
        if (!RenderContext2.GetRightHandle().IsNoLine())
        {
            GraphicsCanvas.DrawPath(pen, path);
            GraphicsCanvas.DrawPath(pen, path2);
            GraphicsCanvas.DrawPath(pen, path3);
            GraphicsCanvas.DrawPath(pen, path4);
            GraphicsCanvas.DrawPath(pen, path5);
        }
        ApplyBounds();
        brush?.Dispose();
        shadeBrush?.Dispose();
        graphicsPath.Dispose();
        path.Dispose();
        path2.Dispose();
        path3.Dispose();
        path4.Dispose();
        path5.Dispose();
    }

    internal GraphicsPath BuildSegmentPath(float left, float top, float width, float height, int part)
    {
        GraphicsPath graphicsPath = new GraphicsPath();
        if (RenderContext2.GetFrame() != null)
        {
            if (RenderContext2.GetFrame().AdjustValues.Count > 1)
            {
                // Adjust values are read only when at least two exist; with one or none, both
                // fields fall back to 16667 and 50000, each divided by ShapeScale.
                rollHeight = RenderContext2.GetHeight() * Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[0]) / ShapeScale;
                bodyHalfWidth = RenderContext2.GetWidth() / 2f * Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[1]) / ShapeScale;
            }
            else
            {
                rollHeight = RenderContext2.GetHeight() * 16667f / ShapeScale;
                bodyHalfWidth = RenderContext2.GetWidth() / 2f * 50000f / ShapeScale;
            }
        }
        else
        {
            rollHeight = RenderContext2.GetHeight() * 16667f / ShapeScale;
            bodyHalfWidth = RenderContext2.GetWidth() / 2f * 50000f / ShapeScale;
        }
        // Example: width 200 with bodyHalfWidth 80 gives inset 100 - 80 = 20 on each side.
        // rollSize works out to rollHeight apart from float rounding.
        float inset = width / 2f - bodyHalfWidth;
        float bodyHeight = height - rollHeight;
        float rollSize = height - bodyHeight;
        if (part == 0)
        {
            // Corners use arcs 0.0555 of the width wide and half the roll size tall, so straight
            // edges start 0.0277 of the width in, which is half the arc width.
            graphicsPath.AddArc(left + inset, top + bodyHeight, 0.0555f * width, rollSize / 2f, 180f, 90f);
            graphicsPath.AddLine(left + inset + 0.0277f * width, top + bodyHeight, left + width - 0.0277f * width - inset, top + bodyHeight);
            graphicsPath.AddArc(left + width - 0.0555f * width - inset, top + bodyHeight, 0.0555f * width, rollSize / 2f, -90f, 90f);
            // A second figure begins for the right side, top edge and left side, so it is not
            // joined to the line along the body's lower edge.
            graphicsPath.StartFigure();
            graphicsPath.AddLine(left + width - inset, top + height - 3f * rollSize / 4f, left + width - inset, top + rollSize / 4f);
            graphicsPath.AddArc(left + width - 0.0555f * width - inset, top, 0.0555f * width, rollSize / 2f, 0f, -90f);
            graphicsPath.AddLine(left + width - inset - 0.0277f * width, top, left + inset + 0.0277f * width, top);
            graphicsPath.AddArc(left + inset, top, 0.0555f * width, rollSize / 2f, 270f, -90f);
            graphicsPath.AddLine(left + inset, top + rollSize / 4f, left + inset, top + height - 3f * rollSize / 4f);
            // The text area covers only the body: the inset on both sides and the roll strip at
            // the bottom are excluded.
            textBounds = new RectangleF(left + inset, top, width - 2f * inset, bodyHeight);
        }
        else if (part == 1)
        {
            graphicsPath.AddLine(left, top + rollSize, left + inset, top + rollSize);
            graphicsPath.AddLine(left + inset, top + rollSize, left + inset, top + height - 3f * rollSize / 4f);
            graphicsPath.AddArc(left + inset, top + bodyHeight, 0.0555f * width, rollSize / 2f, 180f, -90f);
            graphicsPath.AddLine(left + inset + 0.0277f * width, top + height - rollSize / 2f, left + inset + 0.1f * width, top + height - rollSize / 2f);
            graphicsPath.AddArc(left + inset + 0.0722f * width, top + bodyHeight + rollSize / 2f, 0.0555f * width, rollSize / 2f, 270f, 180f);
            // The two lines meet at 0.125 of the width at mid-body height, cutting a notch into
            // the outer left edge before CloseFigure returns to the start.
            graphicsPath.AddLine(left, top + height, left + 0.125f * width, top + rollSize + bodyHeight / 2f);
            graphicsPath.AddLine(left + 0.125f * width, top + rollSize + bodyHeight / 2f, left, top + rollSize);
            graphicsPath.CloseFigure();
        }
        else if (part == 2)
        {
            // Mirrors segment 1 about the vertical centre, with the notch point at 0.875 of the
            // width.
            graphicsPath.AddLine(left + width, top + rollSize, left + width - inset, top + rollSize);
            graphicsPath.AddLine(left + width - inset, top + rollSize, left + width - inset, top + height - 3f * rollSize / 4f);
            graphicsPath.AddArc(left + width - 0.0555f * width - inset, top + bodyHeight, 0.0555f * width, rollSize / 2f, 0f, 90f);
            graphicsPath.AddArc(left + width - inset - 0.1277f * width, top + bodyHeight + rollSize / 2f, 0.0555f * width, rollSize / 2f, 270f, -180f);
            graphicsPath.AddLine(left + width, top + height, left + 0.875f * width, top + rollSize + bodyHeight / 2f);
            graphicsPath.AddLine(left + 0.875f * width, top + rollSize + bodyHeight / 2f, left + width, top + rollSize);
            graphicsPath.CloseFigure();
        }
        else if (part == 3)
        {
            // Segments 3 and 4 are open detail strokes, yet PaintFills still fills them with the
            // fallback brush when a fill is set.
            graphicsPath.AddArc(left + inset, top + bodyHeight, 0.0555f * width, rollSize / 2f, 270f, -180f);
            graphicsPath.AddArc(left + inset + 0.0722f * width, top + bodyHeight + rollSize / 2f, 0.0555f * width, rollSize / 2f, 270f, 90f);
            graphicsPath.StartFigure();
            graphicsPath.AddLine(left + inset + 0.1277f * width, top + height - rollSize / 4f, left + inset + 0.1277f * width, top + bodyHeight);
            graphicsPath.AddLine(left + inset + 0.1277f * width, top + bodyHeight, left + inset + 0.0277f * width, top + bodyHeight);
        }
        else
        {
            graphicsPath.AddArc(left + width - 0.0555f * width - inset, top + bodyHeight, 0.0555f * width, rollSize / 2f, 270f, 180f);
            graphicsPath.AddArc(left + width - inset - 0.1277f * width, top + bodyHeight + rollSize / 2f, 0.0555f * width, rollSize / 2f, 270f, -90f);
            graphicsPath.StartFigure();
            graphicsPath.AddLine(left + width - inset - 0.1277f * width, top + height - rollSize / 4f, left + width - inset - 0.1277f * width, top + bodyHeight);
            graphicsPath.AddLine(left + width - inset - 0.1277f * width, top + bodyHeight, left + width - inset - 0.0277f * width, top + bodyHeight);
        }
        return graphicsPath;
    }

    /// <summary>
    /// Static and independent of the drawing fields. The roll size defaults to 0.16667 of the
    /// height, or uses the first shape adjust value directly as a fraction of the height. Example:
    /// height 120 with no geometry gives rollSize 20.0004, so the side points sit 49.9998 above the
    /// bottom.
    /// </summary>
    internal static PointF[] BuildAdjustedPoints(RectangleF bounds, Geometry geometry)
    {
        float width = bounds.Width;
        float height = bounds.Height;
        float left = bounds.X;
        float top = bounds.Y;
        float right = bounds.X + width;
        float bottom = bounds.Y + height;
        float centerX = left + width / 2f;
        float rollSize = height * 0.16667f;
        if (geometry != null && geometry.ShapeAdjustValues.Count > 0)
        {
            rollSize = height * (float)geometry.ShapeAdjustValues[0].Value;
        }
        // Points are the top centre, a left point at 0.1277 of the width, the centre at the top of
        // the roll strip, and a right point mirrored with the left point's Y.
        return new PointF[4]
        {
        new PointF(centerX, top),
        new PointF(left + 0.1277f * width, bottom - (height - rollSize) / 2f),
        new PointF(centerX, bottom - rollSize),
        new PointF(right - 0.1277f * width, new PointF(left + 0.1277f * width, bottom - (height - rollSize) / 2f).Y)
        };
    }

    /// <summary>
    /// Uses whatever textBounds holds, so calling it before segment 0 is built passes the
    /// constructor's rectangle.
    /// </summary>
    internal override void ApplyBounds()
    {
        base.SetTextBounds(textBounds);
    }
}
