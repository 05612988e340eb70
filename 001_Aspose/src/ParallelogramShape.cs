/*
 * Builds the outline path and text area for a parallelogram shape, and computes six outline
 * vertices from a rectangle and a geometry's adjust value. The slant inset is the smaller of width
 * and height, scaled by the first frame adjustment divided by ShapeScale, or by a default fraction
 * when there is no frame or no adjustment. A non-positive inset falls back to a plain rectangle
 * for both the outline and the text area.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System;
using Aspose.Cells.Drawing;
internal sealed class ParallelogramShape : ShapeBase
{
    internal ParallelogramShape(RenderContext context, float left, float top, ShapeOptions2 options) : base(context, left, top, (ShapeObject) options)
    {

    }

    internal override GraphicsPath CreateOutlinePath(RectangleF bounds)
    {
        GraphicsPath path = new GraphicsPath();
        float inset;
        if (Shape.GetFrame() != null)
        {
            if (Shape.GetFrame().Adjustments.Count > 0)
            {
                inset = Math.Min(bounds.Width, bounds.Height) * Convert.ToSingle(Shape.GetFrame().Adjustments[0]) / ShapeScale;
            }
            else
            {
                inset = Math.Min(bounds.Width, bounds.Height) * (23958f / ShapeScale);
            }
        }
        else
        {
            inset = Math.Min(bounds.Width, bounds.Height) * (23958f / ShapeScale);
        }

        if (inset <= 0f)
        {
            path.AddRectangle(bounds);
            path.CloseFigure();
            return path;
        }

        PointF[] points = new PointF[4];
        // Directions 1 and 3 shift the top edge right of the bottom edge; 2 and 4 mirror that.
        // Points are offset by OffsetX and OffsetY, not by bounds.X and bounds.Y.
        switch(Shape.Direction)
        {
            case 1:
            case 3:
                points[0] = new PointF(inset + OffsetX, OffsetY);
                points[1] = new PointF(bounds.Width + OffsetX, OffsetY);
                points[2] = new PointF(bounds.Width - inset + OffsetX, bounds.Height + OffsetY);
                points[3] = new PointF(OffsetX, bounds.Height + OffsetY);
                break;
            case 2:
            case 4:
                points[0] = new PointF(OffsetX, OffsetY);
                points[1] = new PointF(bounds.Width - inset + OffsetX, OffsetY);
                points[2] = new PointF(bounds.Width + OffsetX, bounds.Height + OffsetY);
                points[3] = new PointF(inset + OffsetX, bounds.Height + OffsetY);
                break;
        }

        path.AddLine(points[0], points[1]);
        path.AddLine(points[1], points[2]);
        path.AddLine(points[2], points[3]);
        path.AddLine(points[3], points[0]);
        path.CloseFigure();
        return path;
    }

    internal override RectangleF GetTextBounds(RectangleF bounds)
    {
        float left = Left;
        float top = Top;
        float inset, ratio, marginX, marginY;
        RectangleF rectangle = Shape.GetRectangle();
        float width = rectangle.Width;
        rectangle = Shape.GetRectangle();
        // The inset comes from the shape's own rectangle placed at Left and Top, not from bounds,
        // and the final position also starts from that frame.
        RectangleF frame = new RectangleF(left, top, width, rectangle.Height);
        if (Shape.GetFrame() != null)
        {
            if (Shape.GetFrame().Adjustments.Count > 0)
            {
                inset = Math.Min(frame.Width, frame.Height) * Convert.ToSingle(Shape.GetFrame().Adjustments[0]) / ShapeScale;
            }
            else
            {
                inset = Math.Min(frame.Width, frame.Height) * (23958f / ShapeScale);
            }
        }
        else
        {
            inset = Math.Min(frame.Width, frame.Height) * (23958f / ShapeScale);
        }

        // Margins are 8% of bounds on each side, and the inset shrinks the area further by half
        // the inset times 1 − 2·0.08. Example: frame and bounds both 100×60 at the origin with
        // inset 12 give margins 8 and 4.8 and an inset term of 5.04, so X is 13.04, Y 9.84, width
        // 73.92 and height 40.32.
        ratio = 0.08f;
        marginX = bounds.Width * ratio;
        marginY = bounds.Height * ratio;
        if (inset <= 0f)
        {
            return new RectangleF(bounds.X + marginX, bounds.Y + marginY, bounds.Width - 2f * marginX, bounds.Height - 2f * marginY);
        }

        bounds.X = frame.X + marginX + inset / 2f * (1f - 2f * ratio);
        bounds.Y = frame.Y + marginY + inset / 2f * (1f - 2f * ratio);
        bounds.Width = frame.Width - 2f * (marginX + inset / 2f * (1f - 2f * ratio));
        bounds.Height = frame.Height - 2f * (marginY + inset / 2f * (1f - 2f * ratio));
        return bounds;
    }

    internal static PointF[] ComputeVertices(RectangleF bounds, Geometry geometry)
    {
        PointF[] points;
        float width, inset;
        float left = bounds.X;
        float top = bounds.Y;
        float height;
        float bottom = bounds.Y + bounds.Height;
        float centerX = left + bounds.Width / 2f;
        float shift;
        float centerY = top + bounds.Height / 2f;
        width = bounds.Width;
        height = bounds.Height;
        // The default inset is 0.23958 of the smaller side; a geometry adjust value replaces that
        // fraction directly.
        inset = Math.Min(width, height) * 0.23958f;
        if (geometry != null && geometry.ShapeAdjustValues.Count > 0)
        {
            inset = (float)(Math.Min(width, height) * geometry.ShapeAdjustValues[0].Value);
        }

        // Vertices run clockwise from the top center: point 1 lies right of center on the top
        // edge, point 2 at the right middle, point 3 left of center on the bottom edge, point 4 at
        // the bottom center and point 5 at the left middle.
        points = new PointF[6];
        points[0] = new PointF(centerX, top);
        points[1] = new PointF(left + (width + inset) / 2f, top);
        points[2] = new PointF(left + width - inset / 2f, centerY);
        points[3] = new PointF(left + (width - inset) / 2f, bottom);
        points[4] = new PointF(centerX, bottom);
        points[5] = new PointF(left + inset / 2f, points[2].Y);
        // When the inset exceeds half the width, points 0 and 4 move toward the middle by
        // height·(1 − width/(2·inset)). Example: width 40, height 100 and inset 32 give a shift of
        // 100·(1 − 0.625) = 37.5.
        if (inset > width / 2f)
        {
            shift = height * (1f - width / inset / 2f);
            points[0].Y += shift;
            points[4].Y -= shift;
        }

        return points;
    }
}
