/*
 * Renders a block arrow pointing left or right. BuildArrowPath turns two adjust values into a
 * shaft thickness and a head position, then emits a seven-point outline, a triangle, or open lines
 * when the arrow has zero size. Draw calls it once for the fill and once for the outline, then
 * draws text. AdjustTextRectangle repeats the same size math to fit text inside the shaft, and
 * FitRectangleHeight recentres the text box.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ArrowShape2 : ShapeBase
{
    internal ArrowShape2(RenderContext context, float left, float top, ShapeOptions2 options) : base(context, left, top, (ShapeObject)options)
    {
    }

    /// <summary>
    /// AdjustValues[0] sets shaft thickness as a share of rect.Height and AdjustValues[1] sets head
    /// length, both divided by scale; with fewer than two values, 50000 is used for each. forFill
    /// only matters for a zero-size arrow. Example: a 200 by 100 rect with both values at half of
    /// scale gives shaftHeight 50, ratio 2 and headStart 150, so the head is 50 wide.
    /// </summary>
    internal static GraphicsPath BuildArrowPath(ShapeObject shape, RectangleF rect, bool forFill)
    {
        float scale = CellGeometryHelpers.GetChartSizeLimit(shape.isVisible);
        float shaftHeight;
        float headStart;
        float ratio;
        PointF[] points = new PointF[7];
        GraphicsPath path = new GraphicsPath();
        if (shape.GetFrame() != null && shape.GetFrame().AdjustValues.Count > 1)
        {
            shaftHeight = rect.Height * Convert.ToSingle(shape.GetFrame().AdjustValues[0]) / scale;
            // For wide rects, dividing by width/height makes the head length equal height * value
            // / scale. Tall or square rects use 1, so the head is measured against the width.
            ratio = rect.Width > rect.Height ? rect.Width / rect.Height : 1f;
            headStart = rect.Width * (1f - Convert.ToSingle(shape.GetFrame().AdjustValues[1]) / (scale * ratio));
        }
        else
        {
            shaftHeight = rect.Height * (50000f / scale);
            ratio = rect.Width / rect.Height;
            if (rect.Width < rect.Height)
            {
                ratio = 1f;
            }
            headStart = rect.Width * (1f - 50000f / (scale * ratio));
        }

        // With no shaft and no head there is nothing to fill, so the fill gets null, which Draw
        // checks for. The outline becomes a midline to the right edge plus a vertical line along
        // that edge.
        if (shaftHeight <= 0f && headStart == rect.Width)
        {
            if (forFill)
            {
                return null;
            }
            points[0] = new PointF(rect.X, rect.Height / 2f + rect.Y);
            points[1] = new PointF(rect.Width + rect.X, rect.Y);
            points[2] = new PointF(rect.Width + rect.X, rect.Height / 2f + rect.Y);
            points[3] = new PointF(rect.Width + rect.X, rect.Height + rect.Y);
            path.AddLine(points[0], points[2]);
            path.AddLine(points[1], points[2]);
            path.AddLine(points[2], points[3]);
            return path;
        }

        // The head takes the whole width, so the arrow collapses to a triangle across rect. Kinds
        // 3 and 4 put the tip at the right edge, and all other kinds put it at the left.
        if (headStart <= 0f)
        {
            bool tipRight = shape.ArrowKind == 3 || shape.ArrowKind == 4;
            points[0] = new PointF(tipRight ? rect.Width + rect.X : rect.X, rect.Height / 2f + rect.Y);
            points[1] = new PointF(tipRight ? rect.X : rect.Width + rect.X, rect.Y);
            points[2] = new PointF(tipRight ? rect.X : rect.Width + rect.X, rect.Height + rect.Y);
            path.AddLine(points[0], points[1]);
            path.AddLine(points[1], points[2]);
            path.AddLine(points[2], points[0]);
            return path;
        }

        // Kinds 1 and 2 point left: the tip is at the left middle, the head base is at rect.X +
        // width - headStart, and the shaft runs to the right edge. Kinds 3 and 4 point right: the
        // shaft runs from the left edge to headStart, and the tip is at the right middle. The
        // shaft is centred, with (Height - shaftHeight)/2 above and below it.
        switch (shape.ArrowKind)
        {
            case 1:
            case 2:
                points[0] = new PointF(rect.X, rect.Height / 2f + rect.Y);
                points[1] = new PointF(rect.Width - headStart + rect.X, rect.Y);
                points[2] = new PointF(rect.Width - headStart + rect.X, (rect.Height - shaftHeight) / 2f + rect.Y);
                points[3] = new PointF(rect.Width + rect.X, (rect.Height - shaftHeight) / 2f + rect.Y);
                points[4] = new PointF(rect.Width + rect.X, (rect.Height - shaftHeight) / 2f + shaftHeight + rect.Y);
                points[5] = new PointF(rect.Width - headStart + rect.X, rect.Height - (rect.Height - shaftHeight) / 2f + rect.Y);
                points[6] = new PointF(rect.Width - headStart + rect.X, rect.Height + rect.Y);
                break;
            case 3:
            case 4:
                points[0] = new PointF(rect.X, (rect.Height - shaftHeight) / 2f + rect.Y);
                points[1] = new PointF(headStart + rect.X, (rect.Height - shaftHeight) / 2f + rect.Y);
                points[2] = new PointF(headStart + rect.X, rect.Y);
                points[3] = new PointF(rect.Width + rect.X, rect.Height / 2f + rect.Y);
                points[4] = new PointF(headStart + rect.X, rect.Height + rect.Y);
                points[5] = new PointF(headStart + rect.X, rect.Height - (rect.Height - shaftHeight) / 2f + rect.Y);
                points[6] = new PointF(rect.X, rect.Height - (rect.Height - shaftHeight) / 2f + rect.Y);
                break;
        }

        path.AddLine(points[0], points[1]);
        path.AddLine(points[1], points[2]);
        path.AddLine(points[2], points[3]);
        path.AddLine(points[3], points[4]);
        path.AddLine(points[4], points[5]);
        path.AddLine(points[5], points[6]);
        path.AddLine(points[6], points[0]);
        path.CloseFigure();
        return path;
    }

    /// <summary>
    /// Narrows the text box to the shaft, using the same size math with ShapeScale but placing
    /// points at OffsetX/OffsetY. Degenerate arrows get RectangleF.Empty. Only kind 1 is reshaped;
    /// other kinds return textRect unchanged.
    /// </summary>
    internal override RectangleF AdjustTextRectangle(RectangleF textRect)
    {
        float shaftHeight;
        float headStart;
        float ratio;
        RectangleF bounds = new RectangleF(Left, Top, RenderContext2.GetRectangle().Width, RenderContext2.GetRectangle().Height);
        if (RenderContext2.GetFrame() != null && RenderContext2.GetFrame().AdjustValues.Count > 1)
        {
            shaftHeight = bounds.Height * Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[0]) / ShapeScale;
            ratio = bounds.Width > bounds.Height ? bounds.Width / bounds.Height : 1f;
            headStart = bounds.Width * (1f - Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[1]) / (ShapeScale * ratio));
        }
        else
        {
            shaftHeight = bounds.Height * (50000f / ShapeScale);
            ratio = bounds.Width / bounds.Height;
            if (bounds.Width < bounds.Height)
            {
                ratio = 1f;
            }
            headStart = bounds.Width * (1f - 50000f / (ShapeScale * ratio));
        }

        if (shaftHeight <= 0f && headStart == bounds.Width)
        {
            return RectangleF.Empty;
        }
        if (shaftHeight <= 0f && headStart <= 0f)
        {
            return RectangleF.Empty;
        }

        if (RenderContext2.ArrowKind == 1)
        {
            PointF[] points = new PointF[5];
            points[0] = new PointF(OffsetX, bounds.Height / 2f + OffsetY);
            points[1] = new PointF(bounds.Width - headStart + OffsetX, OffsetY);
            points[2] = new PointF(bounds.Width - headStart + OffsetX, (bounds.Height - shaftHeight) / 2f + OffsetY);
            points[3] = new PointF(bounds.Width + OffsetX, (bounds.Height - shaftHeight) / 2f + OffsetY);
            points[4] = new PointF(bounds.Width + OffsetX, (bounds.Height - shaftHeight) / 2f + shaftHeight + OffsetY);
            // By similar triangles, inset is how far left of the head base the head's upper edge
            // crosses the shaft's top. Example: 200 by 100 with a 50-wide head and 50-high shaft
            // gives inset 25, so the text starts 25 in, is 175 wide and 50 high.
            float inset = (points[2].Y - points[1].Y) * (points[1].X - points[0].X) / (points[0].Y - points[1].Y);
            textRect.X = points[2].X - inset;
            textRect.Y = points[2].Y;
            textRect.Width = points[3].X - points[2].X + inset;
            textRect.Height = points[4].Y - points[3].Y;
        }
        return textRect;
    }

    /// <summary>
    /// Works inside a saved graphics state with anti-aliasing and restores it after the text, so
    /// these settings don't reach later shapes. The fill comes from the left handle and the outline
    /// from the right, each skipped when set to none.
    /// </summary>
    internal override void Draw()
    {
        RectangleF bounds = new RectangleF(Left, Top, RenderContext2.GetRectangle().Width, RenderContext2.GetRectangle().Height);
        GraphicsState state = GraphicsCanvas.Save();
        GraphicsCanvas.ApplySmoothing(SmoothingMode.AntiAlias, true);
        if (!RenderContext2.GetLeftHandle().IsNoFill())
        {
            GraphicsPath fillPath = BuildArrowPath(RenderContext2, bounds, true);
            if (fillPath != null)
            {
                // A gradient that doesn't rotate with the shape has its stored angle reduced by
                // the shape's rotation while the brush is made, then put back after filling.
                // Example: angle 90 on a shape rotated 30 fills at 60.
                bool fixedGradient = false;
                if (!RenderContext2.GetLeftHandle().IsNoFill()
                    && RenderContext2.GetLeftHandle().GetFillFormat().GetFillType() == FillKind3.Gradient
                    && !RenderContext2.GetLeftHandle().GetFillFormat().GetGradient().GetRotateWithShape())
                {
                    fixedGradient = true;
                }
                float angle = RenderContext2.GetLeftHandle().GetFillFormat().GetGradient().GetAngle();
                if (IsRotated & fixedGradient)
                {
                    AngleSetting gradient = RenderContext2.GetLeftHandle().GetFillFormat().GetGradient();
                    gradient.SetAngle(gradient.GetAngle() - RenderContext2.GetRotation());
                }
                Brush brush = ShapeGeometry.CreateFillBrush(RenderContext2.GetLeftHandle(), fillPath);
                GraphicsCanvas.FillPath(brush, fillPath);
                if (IsRotated & fixedGradient)
                {
                    RenderContext2.GetLeftHandle().GetFillFormat().GetGradient().SetAngle(angle);
                }
            }
        }
        if (!RenderContext2.GetRightHandle().IsNoLine())
        {
            // Built with forFill false, so a zero-size arrow still strokes its lines even when the
            // fill was skipped.
            GraphicsPath linePath = BuildArrowPath(RenderContext2, bounds, false);
            LinePen pen = ShapeGeometry.CreatePen(RenderContext2.GetRightHandle());
            GraphicsCanvas.DrawPath(pen, linePath);
        }
        DrawText();
        GraphicsCanvas.RestoreState(state);
    }

    /// <summary>
    /// With no children, TextVerticalOverflow 0 and non-centred vertical alignment, rect stays in
    /// place and a negative width or height becomes 0.001. Otherwise rect is resized to height
    /// around its vertical centre. Example: Y 10, Height 20, height 40 gives shift 10, so the
    /// result has Y 0 and Height 40.
    /// </summary>
    internal override RectangleF FitRectangleHeight(RectangleF rect, int height)
    {
        if (RenderContext2.GetChildren().Count == 0
            && RenderContext2.shape.TextVerticalOverflow == 0
            && RenderContext2.GetVerticalAlignment() != Aspose.Cells.TextAlignmentType.Center)
        {
            if (rect.Width < 0f)
            {
                rect.Width = 0.001f;
            }
            if (rect.Height < 0f)
            {
                rect.Height = 0.001f;
            }
        }
        else
        {
            float shift = (height - rect.Height) / 2f;
            rect = new RectangleF(rect.X, rect.Y - shift, rect.Width, (float)height);
        }
        return rect;
    }

    /// <summary>
    /// Returns the top and bottom points at left + inset, the left edge at mid-height, and the
    /// right edge at mid-height. inset is half the shorter side, or the shorter side times
    /// ShapeAdjustValues[1] when there are at least two values. Example: a 100 by 40 rect at the
    /// origin gives (20,0), (0,20), (20,40), (100,20).
    /// </summary>
    internal static PointF[] BuildArrowPoints(RectangleF rect, Aspose.Cells.Drawing.Geometry geometry)
    {
        float left = rect.X;
        float top = rect.Y;
        float right = rect.X + rect.Width;
        float bottom = rect.Y + rect.Height;
        float middleY = top + rect.Height / 2f;
        float inset = Math.Min(rect.Width, rect.Height) * 0.5f;
        if (geometry != null && geometry.ShapeAdjustValues.Count > 1)
        {
            inset = Math.Min(rect.Width, rect.Height) * (float)geometry.ShapeAdjustValues[1].Value;
        }
        return new PointF[]
        {
            new PointF(left + inset, top),
            new PointF(left, middleY),
            new PointF(left + inset, bottom),
            new PointF(right, middleY)
        };
    }
}
