/*
 * Draws a 32-point zigzag star inside an ellipse that fills the given bounds, with the inner
 * vertex depth taken from the frame's first adjustment or a default. BuildPath also stores a text
 * rectangle fitted inside the inner vertices' bounding box, and ApplyBounds passes that rectangle
 * on. ApplyBounds therefore reflects the most recent BuildPath call, or the constructor's starting
 * rectangle if BuildPath has not run yet.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ArcShape6 : ShapeBase {
    private const float DefaultAdjustment = 38542f;

    private RectangleF textBounds;

    internal ArcShape6(RenderContext context, float x, float y, ShapeOptions2 options) : base(context, x, y, options) {
        textBounds = new RectangleF(x, y, options.GetRectangle().Width, options.GetRectangle().Height);
    }

    internal override GraphicsPath BuildPath(RectangleF bounds) {
        float left = bounds.X;
        float top = bounds.Y;
        float width = bounds.Width;
        float height = bounds.Height;

        float adjustment = DefaultAdjustment;
        if (RenderContext2.GetFrame() != null && RenderContext2.GetFrame().Adjustments.Count > 0) {
            adjustment = Convert.ToSingle(RenderContext2.GetFrame().Adjustments[0]);
        }

        // Both branches yield height: when width > height the minimum is height, and otherwise the
        // maximum is height.
        float side = width > height ? Math.Min(width, height) : Math.Max(width, height);
        float inset = side * adjustment / ShapeScale;
        float innerOffset = bounds.Height / 2f - inset;
        // Substituting innerOffset gives innerHeight = 2 * inset, and innerWidth then keeps the
        // outer width-to-height ratio.
        float innerHeight = height - 2f * innerOffset;
        float innerWidth = innerHeight * width / height;
        float centerX = left + width / 2f;
        float centerY = top + height / 2f;

        GraphicsPath path = new GraphicsPath();
        List<PointF> innerPoints = new List<PointF>();
        // 32 steps of 11.25 degrees cover the full 360. Each outer edge dips to an inner vertex
        // placed half a step (5.625 degrees) later, which forms the spikes.
        for (int i = 0; i < 32; i++) {
            PointF outerStart = PointOnEllipse(centerX, centerY, i * 11.25, width, height);
            PointF outerEnd = PointOnEllipse(centerX, centerY, (i + 1) * 11.25, width, height);
            PointF inner = PointOnEllipse(centerX, centerY, 5.625 + i * 11.25, innerWidth, innerHeight);
            path.AddLine(outerStart, inner);
            path.AddLine(inner, outerEnd);
            innerPoints.Add(inner);
        }

        GraphicsPath innerPath = new GraphicsPath();
        for (int i = 0; i < innerPoints.Count - 1; i++) {
            innerPath.AddLine(innerPoints[i], innerPoints[i + 1]);
        }

        RectangleF innerBounds = innerPath.GetBounds();
        innerPath.Dispose();
        // Dividing by the square root of two gives a centered rectangle whose corners sit on an
        // ellipse of these bounds at 45 degrees.
        float textWidth = (float)(innerBounds.Width / Math.Sqrt(2d));
        float textHeight = (float)(innerBounds.Height / Math.Sqrt(2d));
        textBounds = new RectangleF(innerBounds.X + (innerBounds.Width - textWidth) / 2f, innerBounds.Y + (innerBounds.Height - textHeight) / 2f, textWidth, textHeight);
        return path;
    }

    internal override void ApplyBounds() {
        SetTextBounds(textBounds);
    }

    private static PointF PointOnEllipse(float centerX, float centerY, double degrees, double width, double height) {
        double radians = AngleConverter2.ToRadians(degrees);
        // Coordinates are truncated to whole units, and the sine is negated so that angles run
        // counterclockwise on a y-down surface.
        return new PointF((int)(centerX + Math.Cos(radians) * width / 2d), (int)(centerY + -Math.Sin(radians) * height / 2d));
    }
}
