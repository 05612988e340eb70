/*
 * Draws a scroll-shaped shape with text inside. PaintBorder asks BuildScrollPath for five parts:
 * body, curl, curl back, roll and roll end. It fills them with a brush from the left handle,
 * strokes them with a pen from the right handle, and then draws the text. BuildScrollPath sizes
 * the curls from the frame's first adjust value or a default, and picks one of four layouts by
 * ScrollKind. Building the body part also resets textBounds, so the body must be built before
 * DrawText. BuildDiamondPoints is a separate static helper that returns four points inset from a
 * rectangle.
 */
using System;

internal sealed class BorderRenderer : ShapeBase
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private System.Drawing.RectangleF textBounds;
    internal BorderRenderer(RenderContext context, float left, float top, ShapeOptions2 options)
        : base(context, left, top, (ShapeObject)options)
    {
        textBounds = new System.Drawing.RectangleF(left, top, options.GetRectangle().Width, options.GetRectangle().Height);
    }
    internal override void PaintBorder()
    {
        float x = RenderContext2.GetLeft();
        float y = RenderContext2.GetTop();
        float w = RenderContext2.GetWidth();
        float h = RenderContext2.GetHeight();
        // This rectangle only shapes the fill brush; the drawn outline comes from the five scroll
        // paths.
        System.Drawing.RectangleF bounds = new System.Drawing.RectangleF(x, y, w, h);
        System.Drawing.Drawing2D.GraphicsPath outline = new System.Drawing.Drawing2D.GraphicsPath();
        outline.AddRectangle(bounds);
        System.Drawing.Brush brush = ShapeGeometry.CreateFillBrush(RenderContext2.GetLeftHandle(), outline);
        LinePen pen = ShapeGeometry.CreatePen(RenderContext2.GetRightHandle());
        // The body is built first because it updates textBounds, which DrawText uses at the end of
        // this method.
        System.Drawing.Drawing2D.GraphicsPath body = this.BuildScrollPath(x, y, w, h, 0);
        System.Drawing.Drawing2D.GraphicsPath curl = this.BuildScrollPath(x, y, w, h, 1);
        System.Drawing.Drawing2D.GraphicsPath curlBack = this.BuildScrollPath(x, y, w, h, 2);
        System.Drawing.Drawing2D.GraphicsPath roll = this.BuildScrollPath(x, y, w, h, 3);
        System.Drawing.Drawing2D.GraphicsPath rollEnd = this.BuildScrollPath(x, y, w, h, 4);
        // Fills go on in this order, so each part paints over the ones before it. With no fill
        // set, only the outlines are drawn.
        if (!RenderContext2.GetLeftHandle().IsNoFill())
        {
            GraphicsCanvas.FillPath(brush, body);
            GraphicsCanvas.FillPath(brush, curl);
            GraphicsCanvas.FillPath(brush, roll);
            GraphicsCanvas.FillPath(brush, curlBack);
            GraphicsCanvas.FillPath(brush, rollEnd);
        }
        // Stroking follows the fills, so the lines stay visible on top of every filled part.
        if (!RenderContext2.GetRightHandle().IsNoLine())
        {
            GraphicsCanvas.DrawPath(pen, body);
            GraphicsCanvas.DrawPath(pen, curl);
            GraphicsCanvas.DrawPath(pen, curlBack);
            GraphicsCanvas.DrawPath(pen, roll);
            GraphicsCanvas.DrawPath(pen, rollEnd);
        }
        // Text is drawn last so it sits above the fills and lines. It uses textBounds as updated
        // by the body path.
        base.DrawText(textBounds);
        // Releases the brush and the six paths created above; the pen is not disposed here.
        brush.Dispose();
        outline.Dispose();
        body.Dispose();
        curl.Dispose();
        curlBack.Dispose();
        roll.Dispose();
        rollEnd.Dispose();
    }
    private System.Drawing.Drawing2D.GraphicsPath BuildScrollPath(float x, float y, float w, float h, int part)
    {
        System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
        // Size is the adjust value times the shorter side divided by ShapeScale. Width 200 and
        // height 100, for example, use 100. Without a frame or adjust values the factor defaults
        // to 13630.
        float size = 0f;
        if (RenderContext2.GetFrame() != null)
        {
            if (RenderContext2.GetFrame().AdjustValues.Count > 0)
            {
                size = System.Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[0]) * (RenderContext2.GetWidth() > RenderContext2.GetHeight() ? RenderContext2.GetHeight() : RenderContext2.GetWidth()) / ShapeScale;
            }
            else
            {
                size = 13630f * (RenderContext2.GetWidth() > RenderContext2.GetHeight() ? RenderContext2.GetHeight() : RenderContext2.GetWidth()) / ShapeScale;
            }
        }
        else
        {
            size = 13630f * (RenderContext2.GetWidth() > RenderContext2.GetHeight() ? RenderContext2.GetHeight() : RenderContext2.GetWidth()) / ShapeScale;
        }
        // The floor keeps the arc rectangles non-empty when the computed size is zero or negative.
        float unit = size > 0f ? size : 0.001f;
        // Any ScrollKind other than 1–4 returns an empty path and leaves textBounds unchanged, so
        // nothing is filled or stroked.
        switch (RenderContext2.ScrollKind)
        {
            // Kind 1 puts the curl at the top-right corner and the roll down the left edge.
            case 1:
                if (part == 0)
                {
                    path.AddArc(x + w - unit, y, unit, unit, 0f, 90f);
                    path.AddLine(x + w - unit / 2f, y + unit, x + unit / 2f, y + unit);
                    path.AddArc(x, y + unit, unit, unit, 270f, -180f);
                    path.AddLine(x + unit / 2f, y + 2f * unit, x + unit / 2f, y + 1.5f * unit);
                    path.AddArc(x + 0.5f * unit, y + 1.25f * unit, unit / 2f, unit / 2f, 180f, 180f);
                    path.AddLine(x + unit, y + h - unit, x + w - unit / 2f, y + h - unit);
                    path.AddArc(x + w - unit, y + h - 2f * unit, unit, unit, 90f, -90f);
                    path.AddLine(x + w, y + h - 1.5f * unit, x + w, y + unit / 2f);
                    // Text starts one unit in from the left roll and one unit below the top. It
                    // loses one unit top and bottom: x=0, w=100, h=60, unit=10 gives
                    // (10,10,90,40).
                    textBounds = new System.Drawing.RectangleF(x + unit, y + unit, w - unit, h - unit * 2f);
                }
                else if (part == 1)
                {
                    path.AddArc(x + w - unit, y + 0.25f * unit, unit / 2f, unit / 2f, 180f, -180f);
                    // StartFigure splits the arc from the following lines, so no connecting
                    // segment joins them.
                    path.StartFigure();
                    path.AddLine(x + w - unit / 2f, y + unit / 2f, x + w - unit / 2f, y + unit);
                    path.AddLine(x + w - unit / 2f, y + unit, x + w - unit, y + unit);
                    path.AddLine(x + w - unit, y + unit, x + w - unit, y + unit / 2f);
                }
                else if (part == 2)
                {
                    path.AddArc(x + w - unit, y + 0.25f * unit, unit / 2f, unit / 2f, 0f, 180f);
                    path.AddArc(x + w - unit, y, unit, unit, 180f, 270f);
                    path.StartFigure();
                    path.AddLine(x + w - unit / 2f, y + unit, x + w - unit / 2f, y + unit / 2f);
                }
                else if (part == 3)
                {
                    path.AddLine(x + unit, y + 1.5f * unit, x + unit, y + h - unit / 2f);
                    path.AddArc(x, y + h - unit, unit, unit, 0f, 180f);
                    path.AddLine(x, y + h - unit / 2f, x, y + 1.5f * unit);
                    // The closing arc at the top of the roll is a separate figure, not joined to
                    // the side lines.
                    path.StartFigure();
                    path.AddArc(x, y + unit, unit, unit, 180f, -180f);
                }
                else
                {
                    path.AddArc(x + 0.5f * unit, y + 1.25f * unit, unit / 2f, unit / 2f, 180f, 180f);
                    path.AddArc(x, y + unit, unit, unit, 0f, 90f);
                    // Part 4 is closed into a small filled piece that forms the roll's end.
                    path.CloseFigure();
                }
                break;
            // Kind 2 mirrors kind 1 vertically: the curl is at the bottom-right and the roll runs
            // down the left edge from the top.
            case 2:
                if (part == 0)
                {
                    path.AddArc(x + w - unit, y + h - unit, unit, unit, 0f, -90f);
                    path.AddLine(x + w - unit / 2f, y + h - unit, x + unit / 2f, y + h - unit);
                    path.AddArc(x, y + h - 2f * unit, unit, unit, 90f, 180f);
                    path.AddLine(x + unit / 2f, y + h - 2f * unit, x + unit / 2f, y + h - 1.5f * unit);
                    path.AddArc(x + 0.5f * unit, y + h - 1.75f * unit, unit / 2f, unit / 2f, 180f, -180f);
                    path.AddLine(x + unit, y + unit, x + w - unit / 2f, y + unit);
                    path.AddArc(x + w - unit, y + unit, unit, unit, 270f, 90f);
                    path.AddLine(x + w, y + 1.5f * unit, x + w, y + h - unit / 2f);
                    // The text rectangle is the same as in kind 1, because the roll is again on
                    // the left.
                    textBounds = new System.Drawing.RectangleF(x + unit, y + unit, w - unit, h - unit * 2f);
                }
                else if (part == 1)
                {
                    path.AddArc(x + w - unit, y + h - 0.75f * unit, unit / 2f, unit / 2f, 180f, 180f);
                    path.StartFigure();
                    path.AddLine(x + w - unit / 2f, y + h - unit / 2f, x + w - unit / 2f, y + h - unit);
                    path.AddLine(x + w - unit / 2f, y + h - unit, x + w - unit, y + h - unit);
                    path.AddLine(x + w - unit, y + h - unit, x + w - unit, y + h - unit / 2f);
                }
                else if (part == 2)
                {
                    path.AddArc(x + w - unit, y + h - 0.75f * unit, unit / 2f, unit / 2f, 0f, -180f);
                    path.AddArc(x + w - unit, y + h - unit, unit, unit, 180f, -270f);
                    path.AddLine(x + w - unit / 2f, y + h - unit, x + w - unit / 2f, y + h - unit / 2f);
                }
                else if (part == 3)
                {
                    path.AddLine(x, y + h - 1.5f * unit, x, y + unit / 2f);
                    path.AddArc(x, y, unit, unit, 180f, 180f);
                    path.AddLine(x + unit, y + unit / 2f, x + unit, y + h - 1.5f * unit);
                    path.StartFigure();
                    path.AddArc(x, y + h - 2f * unit, unit, unit, 0f, -180f);
                }
                else
                {
                    path.AddArc(x + 0.5f * unit, y + h - 1.75f * unit, unit / 2f, unit / 2f, 180f, -180f);
                    path.AddArc(x, y + h - 2f * unit, unit, unit, 0f, -90f);
                    path.CloseFigure();
                }
                break;
            // Kind 4 mirrors kind 1 horizontally: the curl is at the top-left and the roll runs
            // down the right edge.
            case 4:
                if (part == 0)
                {
                    path.AddArc(x, y, unit, unit, 180f, -90f);
                    path.AddLine(x + unit / 2f, y + unit, x + w - unit / 2f, y + unit);
                    path.AddArc(x + w - unit, y + unit, unit, unit, 270f, 180f);
                    path.AddLine(x + w - unit / 2f, y + 2f * unit, x + w - unit / 2f, y + 1.5f * unit);
                    path.AddArc(x + w - unit, y + 1.25f * unit, unit / 2f, unit / 2f, 0f, -180f);
                    path.AddLine(x + w - unit, y + h - unit, x + unit / 2f, y + h - unit);
                    path.AddArc(x, y + h - 2f * unit, unit, unit, 90f, 90f);
                    path.AddLine(x, y + h - 1.5f * unit, x, y + unit / 2f);
                    // Text starts at x, because the roll takes the rightmost unit. With x=0,
                    // w=100, h=60, unit=10 this gives (0,10,90,40).
                    textBounds = new System.Drawing.RectangleF(x, y + unit, w - unit, h - unit * 2f);
                }
                else if (part == 1)
                {
                    path.AddArc(x + 0.5f * unit, y + 0.25f * unit, unit / 2f, unit / 2f, 180f, -180f);
                    path.StartFigure();
                    path.AddLine(x + unit, y + unit / 2f, x + unit, y + unit);
                    path.AddLine(x + unit, y + unit, x + unit / 2f, y + unit);
                    path.AddLine(x + unit / 2f, y + unit, x + unit / 2f, y + unit / 2f);
                }
                else if (part == 2)
                {
                    path.AddArc(x + unit / 2f, y + 0.25f * unit, unit / 2f, unit / 2f, 180f, -180f);
                    path.AddArc(x, y, unit, unit, 0f, -270f);
                }
                else if (part == 3)
                {
                    path.AddLine(x + w, y + 1.5f * unit, x + w, y + h - unit / 2f);
                    path.AddArc(x + w - unit, y + h - unit, unit, unit, 0f, 180f);
                    path.AddLine(x + w - unit, y + h - unit / 2f, x + w - unit, y + 1.5f * unit);
                    path.StartFigure();
                    path.AddArc(x + w - unit, y + unit, unit, unit, 180f, -180f);
                }
                else
                {
                    path.AddArc(x + w - unit, y + 1.25f * unit, unit / 2f, unit / 2f, 0f, -180f);
                    path.AddArc(x + w - unit, y + unit, unit, unit, 180f, -90f);
                    path.CloseFigure();
                }
                break;
            // Kind 3 puts the curl at the bottom-left and the roll up the right edge.
            case 3:
                if (part == 0)
                {
                    path.AddArc(x, y + h - unit, unit, unit, 180f, 90f);
                    path.AddLine(x + unit / 2f, y + h - unit, x + w - unit / 2f, y + h - unit);
                    path.AddArc(x + w - unit, y + h - 2f * unit, unit, unit, 90f, -180f);
                    path.AddLine(x + w - unit / 2f, y + h - 2f * unit, x + w - unit / 2f, y + h - 1.5f * unit);
                    path.AddArc(x + w - unit, y + h - 1.75f * unit, unit / 2f, unit / 2f, 0f, 180f);
                    path.AddLine(x + w - unit, y + unit, x + unit / 2f, y + unit);
                    path.AddArc(x, y + unit, unit, unit, 270f, -90f);
                    path.AddLine(x, y + 1.5f * unit, x, y + h - unit / 2f);
                    // The text rectangle matches kind 4, because the roll is again on the right.
                    textBounds = new System.Drawing.RectangleF(x, y + unit, w - unit, h - unit * 2f);
                }
                else if (part == 1)
                {
                    path.AddArc(x + 0.5f * unit, y + h - 0.75f * unit, unit / 2f, unit / 2f, 180f, 180f);
                    path.StartFigure();
                    path.AddLine(x + unit, y + h - unit / 2f, x + unit, y + h - unit);
                    path.AddLine(x + unit, y + h - unit, x + unit / 2f, y + h - unit);
                    path.AddLine(x + unit / 2f, y + h - unit, x + unit / 2f, y + h - unit / 2f);
                }
                else if (part == 2)
                {
                    path.AddArc(x + unit / 2f, y + h - 0.75f * unit, unit / 2f, unit / 2f, 180f, 180f);
                    path.AddArc(x, y + h - unit, unit, unit, 0f, 270f);
                }
                else if (part == 3)
                {
                    path.AddLine(x + w, y + h - 1.5f * unit, x + w, y + unit / 2f);
                    path.AddArc(x + w - unit, y, unit, unit, 0f, -180f);
                    path.AddLine(x + w - unit, y + unit / 2f, x + w - unit, y + h - 1.5f * unit);
                    path.StartFigure();
                    path.AddArc(x + w - unit, y + h - 2f * unit, unit, unit, 180f, 180f);
                }
                else
                {
                    path.AddArc(x + w - unit, y + h - 1.75f * unit, unit / 2f, unit / 2f, 0f, 180f);
                    path.AddArc(x + w - unit, y + h - 2f * unit, unit, unit, 180f, 90f);
                    path.CloseFigure();
                }
                break;
        }
        return path;
    }
    /// <summary>
    /// Returns top, left, bottom and right points in that order. Top and bottom move toward the
    /// centre by an inset of the shorter side times 0.1363, or times the first adjust value when
    /// one exists. Example: 100×60 at the origin gives an inset of 8.178 and points (50,8.178),
    /// (0,30), (50,51.822), (100,30).
    /// </summary>
    internal static System.Drawing.PointF[] BuildDiamondPoints(System.Drawing.RectangleF rect, Aspose.Cells.Drawing.Geometry geometry)
    {
        float width = rect.Width;
        float height = rect.Height;
        float inset;
        float left = rect.X;
        float top = rect.Y;
        float centerX, centerY, minSide;
        float right = rect.X + width;
        float bottom = rect.Y + height;
        centerX = left + width / 2f;
        centerY = top + height / 2f;
        minSide = System.Math.Min(width, height);
        inset = minSide * 0.1363f;
        if (geometry != null && geometry.ShapeAdjustValues.Count > 0)
        {
            inset = minSide * (float)geometry.ShapeAdjustValues[0].Value;
        }
        return new System.Drawing.PointF[] {
            new System.Drawing.PointF(centerX, top + inset),
            new System.Drawing.PointF(left, centerY),
            new System.Drawing.PointF(centerX, bottom - inset),
            new System.Drawing.PointF(right, centerY)
        };
    }
}
