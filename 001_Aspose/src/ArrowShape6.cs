/*
 * Builds the outline of a notched block arrow, whose tail has a V-shaped cut, as an eight-point
 * GraphicsPath, and separately computes four reference points of the same shape. Both methods turn
 * the first adjust value into the shaft thickness and the second into the head length, then derive
 * the side margin and notch depth from those two. BuildPath reads raw adjust values from the frame
 * and divides them by ShapeScale, while CalculateArrowPoints takes fractions from a Geometry.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells;
using Aspose.Cells.Drawing;

internal sealed class ArrowShape6 : ShapeBase
{
    internal ArrowShape6(RenderContext context, float offsetX, float offsetY, ShapeOptions2 options) : base(context, offsetX, offsetY, options)
    {
    }
    /// <summary>
    /// With ratio a = value / ShapeScale, a tall box gives width · a · height / width and a wide
    /// one gives height · a, so the shaft is height · a either way. A missing frame or an empty
    /// list uses 50000 for both values.
    /// </summary>
    internal override GraphicsPath BuildPath(RectangleF bounds)
    {
        var left = bounds.X;
        var top = bounds.Y;
        var width = bounds.Width;
        var height = bounds.Height;
        float shaftHeight = 0f;
        float headLength = 0f;
        if (RenderContext2.GetFrame() != null)
        {
            if (RenderContext2.GetFrame().buyr.Count > 0)
            {
                if (height > width)
                {
                    shaftHeight = Math.Min(width, height) * (Convert.ToSingle(RenderContext2.GetFrame().buyr[0]) / (ShapeScale * width / height));
                }
                else
                {
                    shaftHeight = Math.Min(width, height) * (Convert.ToSingle(RenderContext2.GetFrame().buyr[0]) / ShapeScale);
                }

                // The second adjust value sets the head length; without it the default 50000 is
                // used.
                headLength = Math.Min(width, height) * (RenderContext2.GetFrame().buyr.Count > 1 ? Convert.ToSingle(RenderContext2.GetFrame().buyr[1]) : 50000f) / ShapeScale;
            }
            else
            {
                if (height > width)
                {
                    shaftHeight = Math.Min(width, height) * (50000f / (ShapeScale * width / height));
                }
                else
                {
                    shaftHeight = Math.Min(width, height) * (50000f / ShapeScale);
                }

                headLength = Math.Min(width, height) * (50000f / ShapeScale);
            }
        }
        else
        {
            if (height > width)
            {
                shaftHeight = Math.Min(width, height) * (50000f / (ShapeScale * width / height));
            }
            else
            {
                shaftHeight = Math.Min(width, height) * (50000f / ShapeScale);
            }

            headLength = Math.Min(width, height) * (50000f / ShapeScale);
        }

        var path = new GraphicsPath();
        // margin + shaftHeight / 2 equals height / 2, so notchDepth reduces to headLength ·
        // shaftHeight / height. For example, height 100, shaft 50 and head 50 give margin 25 and a
        // notch 25 deep.
        var margin = (height - shaftHeight) / 2;
        float notchDepth = shaftHeight / 2 / (margin + shaftHeight / 2) * headLength;
        PointF[] points = new PointF[8];
        // Values 1 and 2 put the head on the right and 3 and 4 mirror it to the left; any other
        // value leaves all eight points at (0, 0).
        switch (RenderContext2.xau)
        {
            case 1:
            case 2:
                // The points run along the shaft's upper edge, up to the head's top corner, to the
                // tip at mid-height, down to the bottom corner, back along the lower edge, and
                // into the tail notch.
                points[0] = new PointF(left, top + margin);
                points[1] = new PointF(left + width - headLength, top + margin);
                points[2] = new PointF(left + width - headLength, top);
                points[3] = new PointF(left + width, top + height / 2);
                points[4] = new PointF(left + width - headLength, top + height);
                points[5] = new PointF(left + width - headLength, top + height - margin);
                points[6] = new PointF(left, top + height - margin);
                points[7] = new PointF(left + notchDepth, top + margin + (shaftHeight / 2));
                break;
            case 3:
            case 4:
                points[0] = new PointF(left + width, top + margin);
                points[1] = new PointF(left + headLength, top + margin);
                points[2] = new PointF(left + headLength, top);
                points[3] = new PointF(left, top + height / 2);
                points[4] = new PointF(left + headLength, top + height);
                points[5] = new PointF(left + headLength, top + height - margin);
                points[6] = new PointF(left + width, top + height - margin);
                points[7] = new PointF(left + width - notchDepth, top + margin + (shaftHeight / 2));
                break;
        }

        path.AddPolygon(points);
        return path;
    }

    /// <summary>
    /// Uses BuildPath's geometry for a right-pointing arrow, but takes adjust values as plain
    /// fractions with 0.5 as the default. It returns the upper head corner, the notch, the lower
    /// head corner and the tip, in that order.
    /// </summary>
    internal static PointF[] CalculateArrowPoints(RectangleF bounds, Geometry geometry)
    {
        float height;
        PointF[] points;
        var left = bounds.X;
        float width;
        var top = bounds.Y;
        float shaftHeight;
        var right = bounds.X + bounds.Width;
        float headLength;
        var bottom = bounds.Y + bounds.Height;
        float margin;
        float minSide;
        float centerY;
        float notchDepth;
        centerY = top + (bounds.Height / 2);
        width = bounds.Width;
        height = bounds.Height;
        minSide = Math.Min(width, height);
        // Dividing by width / height for a tall box makes the shaft height · fraction in both
        // cases, which matches BuildPath.
        shaftHeight = (minSide * 0.5f) / (height > width ? width / height : 1);
        headLength = minSide * 0.5f;
        if (geometry != null && geometry.ShapeAdjustValues.Count > 0)
        {
            // As in BuildPath, the head length keeps its default without a second adjust value.
            shaftHeight = (minSide * (float)geometry.ShapeAdjustValues[0].Value) / (height > width ? width / height : 1);
            if (geometry.ShapeAdjustValues.Count > 1)
            {
                headLength = minSide * (float)geometry.ShapeAdjustValues[1].Value;
            }
        }

        // For example, bounds (0, 0, 200, 100) with no geometry give minSide 100, shaft 50, head
        // 50, margin 25 and notch 25. The points are then (150, 0), (25, 50), (150, 100) and (200,
        // 50).
        margin = (height - shaftHeight) / 2;
        notchDepth = (shaftHeight / 2) / (margin + shaftHeight / 2) * headLength;
        points = new PointF[4];
        points[0] = new PointF(right - headLength, top);
        points[1] = new PointF(left + notchDepth, centerY);
        points[2] = new PointF(points[0].X, bottom);
        points[3] = new PointF(right, centerY);
        return points;
    }
}
