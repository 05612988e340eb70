/*
 * Builds the outline of a horizontal block arrow with a notched tail as an eight-point polygon.
 * Head length and shaft height come from the frame adjustments, measured against ShapeScale, and
 * fall back to 5040 when an adjustment is absent. Orientation 1 or 2 puts the tip on the right
 * edge; 3 or 4 puts it on the left.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ArrowShape3 : ShapeBase
{
    internal ArrowShape3(RenderContext context, float offsetX, float offsetY, ShapeRenderer2 renderer)
        : base(context, offsetX, offsetY, (ShapeObject)renderer)
    {
    }

    internal override GraphicsPath BuildGraphicsPath(RectangleF bounds)
    {
        float left = bounds.X;
        float top = bounds.Y;
        float width = bounds.Width;
        float height = bounds.Height;
        float headLength;
        float shaftHeight;

        var adjustments = RenderContext2.GetFrame().Adjustments;
        // With two adjustments, the first sets head length and the second sets shaft height. With
        // one adjustment, column 327 marks it as the head length and any other column as the shaft
        // height; the missing value takes the 5040 default.
        if (adjustments.Count == 2)
        {
            // Head length is width × (21600 − row) / ShapeScale, so a row of 21600 gives a head of
            // zero length, and smaller rows lengthen the head.
            headLength = width * (Convert.ToSingle(21600 - ((IndexPair2)adjustments[0]).GetRow()) / ShapeScale);
            // Shaft height is measured from the vertical middle as height × (10800 − row) /
            // (ShapeScale / 2), so a row of 10800 gives a shaft of zero height.
            shaftHeight = height * Convert.ToSingle(10800 - ((IndexPair2)adjustments[1]).GetRow()) / (ShapeScale / 2f);
        }
        else if (adjustments.Count == 1)
        {
            if (((IndexPair2)adjustments[0]).GetColumn() == 327)
            {
                headLength = width * (Convert.ToSingle(21600 - ((IndexPair2)adjustments[0]).GetRow()) / ShapeScale);
                shaftHeight = height * (5040f / (ShapeScale / 2f));
            }
            else
            {
                headLength = width * (5040f / ShapeScale);
                shaftHeight = height * Convert.ToSingle(10800 - ((IndexPair2)adjustments[0]).GetRow()) / (ShapeScale / 2f);
            }
        }
        else
        {
            headLength = width * (5040f / ShapeScale);
            shaftHeight = height * (5040f / (ShapeScale / 2f));
        }

        GraphicsPath path = new GraphicsPath();
        // The shaft is centred, so margin is the gap above it and below it; for example, height
        // 100 and shaft 40 give a margin of 30.
        float margin = (height - shaftHeight) / 2f;
        // Since margin + shaft/2 equals height/2, this works out to headLength × shaftHeight /
        // height. With head 50, shaft 40 and height 100, the notch is 20 deep.
        float notchDepth = shaftHeight / 2f / (margin + shaftHeight / 2f) * headLength;
        PointF[] points = new PointF[8];

        int direction = RenderContext2.Orientation;
        if (direction == 1 || direction == 2)
        {
            // Points go along the top of the shaft, out to the head's upper corner, to the tip at
            // mid-height, back along the bottom, then to the tail notch at mid-height, which
            // closes the polygon.
            points[0] = new PointF(left, top + margin);
            points[1] = new PointF(left + width - headLength, top + margin);
            points[2] = new PointF(left + width - headLength, top);
            points[3] = new PointF(left + width, top + height / 2f);
            points[4] = new PointF(left + width - headLength, top + height);
            points[5] = new PointF(left + width - headLength, top + height - margin);
            points[6] = new PointF(left, top + height - margin);
            points[7] = new PointF(left + notchDepth, top + margin + shaftHeight / 2f);
        }
        else if (direction == 3 || direction == 4)
        {
            // Mirror of the first case: the tip sits on the left edge, and the notch cuts into the
            // right end of the shaft.
            points[0] = new PointF(left + width, top + margin);
            points[1] = new PointF(left + headLength, top + margin);
            points[2] = new PointF(left + headLength, top);
            points[3] = new PointF(left, top + height / 2f);
            points[4] = new PointF(left + headLength, top + height);
            points[5] = new PointF(left + headLength, top + height - margin);
            points[6] = new PointF(left + width, top + height - margin);
            points[7] = new PointF(left + width - notchDepth, top + margin + shaftHeight / 2f);
        }

        path.AddPolygon(points);
        return path;
    }
}
