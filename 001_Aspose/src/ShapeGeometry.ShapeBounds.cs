/*
 * Computes the rectangles that shape lines, arrow heads, labels, callouts, rotated shapes and
 * shadows take up, and builds the brushes that fill them. Most bounds methods start at the shape's
 * left and top and widen its size by margins taken from the line weight, the arrow kinds and the
 * frame's adjust values. GetLabelBounds and GetDataLabelBounds both call GetEndMargins to size
 * arrow heads. The rotation helpers share one formula for the box around a turned rectangle. The
 * brush methods choose a hidden, gradient or solid brush from a FillDescriptor and can tint it
 * with a luminance factor and an additive tint; ApplyColorTransform then remaps a finished brush's
 * colors through a ColorMapper.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;

internal partial struct ShapeGeometry
{
    /// <summary>
    /// Picks one arrow kind from the line ends, with the end arrow winning when both ends carry
    /// one, and grows the shape rectangle so the heads fit. Only weights up to 1 are sized; a
    /// heavier line gives an empty RectangleF at the origin. Within each kind, a line whose height
    /// (or width) is no more than the weight is treated as horizontal (or vertical) and gets a
    /// thickness that is a multiple of the weight; any other line grows in the direction across its
    /// longer side.
    /// </summary>
    internal static RectangleF ArrowHeadRectangle(ShapeOptions2 shape)
    {
        RectangleF bounds;

        // These flags record which ends carry a head; several diagonal branches use them to double
        // the growth when both ends do.
        bool startArrow = false;
        bool endArrow = false;
        ArrowKind arrowKind = ArrowKind.None;
        LineEndSettings line = shape.GetRightHandle();
        if (line.GetBeginArrowKind() != ArrowKind.None)
        {
            arrowKind = line.GetBeginArrowKind();
            startArrow = true;
        }
        // Checked after the begin arrow, so the end arrow's kind overrides it, while both flags
        // stay set.
        if (line.GetEndArrowKind() != ArrowKind.None)
        {
            arrowKind = line.GetEndArrowKind();
            endArrow = true;
        }
        float weight = line.GetWeight();
        RectangleF rect = shape.GetRectangle();
        switch (arrowKind)
        {
            case ArrowKind.Triangle:
                {
                    // Example: weight 0.75 on a horizontal line of height 0 gives a height of 9 *
                    // 0.75 = 6.75 and a width of rect.Width + 0.375 + 1.
                    if (weight <= 1)
                    {
                        if (rect.Height <= weight)
                        {
                            float lineHeight = 9 * weight;
                            bounds = new RectangleF(shape.GetLeft(), shape.GetTop(), rect.Width + weight / 2 + 1, lineHeight);
                        }
                        else if (rect.Width <= weight)
                        {
                            float lineWidth = 9 * weight;
                            bounds = new RectangleF(shape.GetLeft(), shape.GetTop(), lineWidth, rect.Height);

                        }
                        else
                        {
                            // A wide line grows in height and a tall one in width; equal sides
                            // fall through to the unchanged rectangle.
                            if (shape.GetWidth() > shape.GetHeight())
                            {
                                if (startArrow && endArrow)
                                {
                                    // Each head adds 4 * weight, so with both ends and weight 1
                                    // the height grows by 8.
                                    bounds = new RectangleF(shape.GetLeft(), shape.GetTop(), rect.Width, rect.Height + 2 * (4 * weight));

                                }
                                else
                                {
                                    bounds = new RectangleF(shape.GetLeft(), shape.GetTop(), rect.Width, rect.Height + 4 * weight);

                                }
                            }
                            else if (shape.GetWidth() < shape.GetHeight())
                            {
                                if (startArrow && endArrow)
                                {
                                    bounds = new RectangleF(shape.GetLeft(), shape.GetTop(), rect.Width + 2 * (4 * weight), rect.Height);
                                }
                                else
                                {
                                    bounds = new RectangleF(shape.GetLeft(), shape.GetTop(), rect.Width + 4 * weight, rect.Height);
                                }
                            }
                            else
                            {
                                bounds = new RectangleF(shape.GetLeft(), shape.GetTop(), rect.Width, rect.Height);
                            }
                        }
                    }
                    else
                    {
                        // Weights above 1 leave an empty rectangle in every kind.
                        bounds = new RectangleF();
                    }
                    break;
                }
            // Diamond heads make the thickness 12 * weight and add 5 * weight along the line per
            // head; a diagonal line grows by 8 * weight in both directions whatever the number of
            // heads.
            case ArrowKind.Diamond:
                {
                    if (weight <= 1)
                    {
                        if (rect.Height <= weight)
                        {
                            float lineHeight = 12 * weight;

                            if (startArrow && endArrow)
                            {
                                bounds = new RectangleF(shape.GetLeft(), shape.GetTop(), rect.Width + weight * 5 * 2, lineHeight);
                            }
                            else
                            {
                                bounds = new RectangleF(shape.GetLeft(), shape.GetTop(), rect.Width + weight * 5, lineHeight);

                            }

                        }
                        else if (rect.Width <= weight)
                        {
                            float lineWidth = 12 * weight;

                            if (startArrow && endArrow)
                            {
                                bounds = new RectangleF(shape.GetLeft(), shape.GetTop(), lineWidth, rect.Height + 5 * weight * 2);

                            }
                            else
                            {
                                bounds = new RectangleF(shape.GetLeft(), shape.GetTop(), lineWidth, rect.Height + 5 * weight);

                            }

                        }
                        else
                        {
                            bounds = new RectangleF(shape.GetLeft(), shape.GetTop(), rect.Width + 2 * (4 * weight), rect.Height + 2 * (4 * weight));
                        }
                    }
                    else
                    {
                        bounds = new RectangleF();
                    }
                    break;
                }
            // The Arrow kind uses 12 * weight as thickness and adds only weight / 2 + 1 along the
            // line; a wide diagonal line gets a fixed 10 extra width plus 2 + 8 * weight extra
            // height, while a tall one grows only in width.
            case ArrowKind.Arrow:
                {
                    if (weight <= 1)
                    {
                        if (rect.Height <= weight)
                        {
                            float lineWidth = 12 * weight;
                            bounds = new RectangleF(shape.GetLeft(), shape.GetTop(), rect.Width + weight / 2 + 1, lineWidth);

                        }
                        else if (rect.Width <= weight)
                        {
                            float lineHeight = 12 * weight;
                            bounds = new RectangleF(shape.GetLeft(), shape.GetTop(), lineHeight, rect.Height + weight / 2 + 1);
                        }
                        else
                        {
                            if (shape.GetWidth() > shape.GetHeight())
                            {
                                bounds = new RectangleF(shape.GetLeft(), shape.GetTop(), rect.Width + 10, rect.Height + 2 + 2 * (4 * weight));
                            }
                            else if (shape.GetWidth() < shape.GetHeight())
                            {
                                bounds = new RectangleF(shape.GetLeft(), shape.GetTop(), rect.Width + 2 * (4 * weight), rect.Height);
                            }
                            else
                            {
                                bounds = new RectangleF(shape.GetLeft(), shape.GetTop(), rect.Width, rect.Height);
                            }
                        }
                    }
                    else
                    {
                        bounds = new RectangleF();
                    }
                    break;
                }
            // Same sizes as Diamond except that a diagonal line grows by 10 * weight in each
            // direction.
            case ArrowKind.Oval:
                {
                    if (weight <= 1)
                    {
                        if (rect.Height <= weight)
                        {
                            float lineHeight = 12 * weight;

                            if (startArrow && endArrow)
                            {
                                bounds = new RectangleF(shape.GetLeft(), shape.GetTop(), rect.Width + weight * 5 * 2, lineHeight);

                            }
                            else
                            {
                                bounds = new RectangleF(shape.GetLeft(), shape.GetTop(), rect.Width + weight * 5, lineHeight);

                            }

                        }
                        else if (rect.Width <= weight)
                        {
                            float lineWidth = 12 * weight;

                            if (startArrow && endArrow)
                            {
                                bounds = new RectangleF(shape.GetLeft(), shape.GetTop(), lineWidth, rect.Height + 5 * weight * 2);
                            }
                            else
                            {

                                bounds = new RectangleF(shape.GetLeft(), shape.GetTop(), lineWidth, rect.Height + 5 * weight);
                            }

                        }
                        else
                        {
                            bounds = new RectangleF(shape.GetLeft(), shape.GetTop(), rect.Width + 2 * (5 * weight), rect.Height + 2 * (5 * weight));

                        }
                    }
                    else
                    {
                        bounds = new RectangleF();
                    }
                    break;
                }
            // Stealth adds 8 * weight across a diagonal line, regardless of how many ends carry a
            // head, and a vertical line's height is not extended.
            case ArrowKind.Stealth:
                {
                    if (weight <= 1)
                    {
                        if (rect.Height <= weight)
                        {
                            float lineWidth = 9 * weight;
                            bounds = new RectangleF(shape.GetLeft(), shape.GetTop(), rect.Width + weight / 2 + 1, lineWidth);

                        }
                        else if (rect.Width <= weight)
                        {
                            float lineHeight = 9 * weight;
                            bounds = new RectangleF(shape.GetLeft(), shape.GetTop(), lineHeight, rect.Height);

                        }
                        else
                        {
                            if (shape.GetWidth() > shape.GetHeight())
                            {
                                bounds = new RectangleF(shape.GetLeft(), shape.GetTop(), rect.Width, rect.Height + 2 * (4 * weight));

                            }
                            else if (shape.GetWidth() < shape.GetHeight())
                            {
                                bounds = new RectangleF(shape.GetLeft(), shape.GetTop(), rect.Width + 2 * (4 * weight), rect.Height);

                            }
                            else
                            {
                                bounds = new RectangleF(shape.GetLeft(), shape.GetTop(), rect.Width, rect.Height);

                            }
                        }
                    }
                    else
                    {
                        bounds = new RectangleF();
                    }
                    break;
                }
            // Any other kind, including None, gets a thickness of 2 * weight; with no arrows both
            // flags stay false, so a wide diagonal line grows by 4 * weight in height.
            default:
                {
                    if (weight <= 1)
                    {
                        if (rect.Height <= weight)
                        {
                            float lineHeight = 2 * weight;

                            bounds = new RectangleF(shape.GetLeft(), shape.GetTop(), rect.Width + weight / 2 + 1, lineHeight);

                        }
                        else if (rect.Width <= weight)
                        {
                            float lineWidth = 2 * weight;
                            bounds = new RectangleF(shape.GetLeft(), shape.GetTop(), lineWidth, rect.Height);

                        }
                        else
                        {
                            if (shape.GetWidth() > shape.GetHeight())
                            {
                                if (startArrow && endArrow)
                                {
                                    bounds = new RectangleF(shape.GetLeft(), shape.GetTop(), rect.Width, rect.Height + 2 * (4 * weight));

                                }
                                else
                                {
                                    bounds = new RectangleF(shape.GetLeft(), shape.GetTop(), rect.Width, rect.Height + 4 * weight);

                                }
                            }
                            else if (shape.GetWidth() < shape.GetHeight())
                            {
                                if (startArrow && endArrow)
                                {
                                    bounds = new RectangleF(shape.GetLeft(), shape.GetTop(), rect.Width + 2 * (4 * weight), rect.Height);

                                }
                                else
                                {
                                    bounds = new RectangleF(shape.GetLeft(), shape.GetTop(), rect.Width + 4 * weight, rect.Height);

                                }
                            }
                            else
                            {
                                bounds = new RectangleF(shape.GetLeft(), shape.GetTop(), rect.Width, rect.Height);
                            }
                        }
                    }
                    else
                    {
                        bounds = new RectangleF();
                    }
                    break;
                }

        }
        return bounds;
    }
    /// <summary>
    /// Grows the shape rectangle to hold its line, its arrow heads and an offset taken from the
    /// first adjust value. The offset is measured from the centre along the longer side as (adjust
    /// - 50000) / 100000 of that side, so 50000 gives 0, and it is 0 when there is no frame. Only
    /// the width margins from GetEndMargins are used.
    /// </summary>
    internal static RectangleF GetLabelBounds(ShapeOptions2 shape)
    {
        float offset;
        float extraHeight = 0f;
        float extraWidth = 0f;
        float beginMargin = 0f;
        float endMargin = 0f;
        float unusedMargin = 0f;
        LineEndSettings line = shape.GetRightHandle();
        if (shape.GetFrame() != null)
        {
            // Example: width 200, height 50 and adjust 150000 give 200 * 100000 / 100000 = 200.
            offset = Math.Max(shape.GetWidth(), shape.GetHeight()) * (Convert.ToSingle(shape.GetFrame().AdjustValues[0]) - 50000f) / 100000f;
        }
        else
        {
            offset = 0f;
        }

        if (line.GetBeginArrowKind() != ArrowKind.None)
        {
            // unusedMargin is shared by both calls and only receives length margins; beginMargin
            // and endMargin start at 0 and stay 0 for a kind GetEndMargins does not list.
            GetEndMargins(line.GetBeginArrowKind(), line.GetBeginArrowLength(), line.GetBeginArrowWidth(), line, ref unusedMargin, ref beginMargin);
        }
        if (line.GetEndArrowKind() != ArrowKind.None)
        {
            GetEndMargins(line.GetEndArrowKind(), line.GetEndArrowLength(), line.GetEndArrowWidth(), line, ref unusedMargin, ref endMargin);
        }

        float weight = line.GetWeight();
        // A line wider than tall is treated as horizontal: heads widen it vertically and the
        // offset can stretch it horizontally; otherwise the roles swap.
        if (shape.GetWidth() > shape.GetHeight())
        {
            // When the line is thinner than either head, twice the larger head replaces the sum,
            // e.g. height 2 with margins 6 and 4 adds weight + 12 instead of weight + 10.
            if (shape.GetHeight() < beginMargin || shape.GetHeight() < endMargin)
            {
                extraHeight += weight + 2f * Math.Max(beginMargin, endMargin);
            }
            else
            {
                extraHeight += weight + beginMargin + endMargin;
            }
            // Width grows only when the offset reaches past half the width on either side; with
            // the example above that is 200 - 100 + weight / 2.
            if (offset > shape.GetWidth() / 2f || offset < -shape.GetWidth() / 2f)
            {
                extraWidth += Math.Abs(offset) - shape.GetWidth() / 2f + weight / 2f;
            }
        }
        else
        {
            // In the tall case the margins are always summed, with no doubling test.
            extraWidth += weight + beginMargin + endMargin;
            if (offset > shape.GetHeight() / 2f || offset < -shape.GetHeight() / 2f)
            {
                extraHeight += Math.Abs(offset) - shape.GetHeight() / 2f + weight / 2f;
            }
        }

        RectangleF rect = shape.GetRectangle();
        return new RectangleF(shape.GetLeft(), shape.GetTop(), rect.Width + extraWidth, rect.Height + extraHeight);
    }
    /// <summary>
    /// Same growth as GetLabelBounds with three differences: without a frame the offset defaults to
    /// half the longer side instead of 0, the margins are always summed, and an offset exactly at
    /// the half-length edge already adds space because the test uses &gt;=.
    /// </summary>
    internal static RectangleF GetDataLabelBounds(ShapeOptions2 shape)
    {
        float offset;
        float extraWidth = 0f;
        float extraHeight = 0f;
        float beginMargin = 0f;
        float endMargin = 0f;
        float unusedMargin = 0f;
        LineEndSettings line = shape.GetRightHandle();
        float weight = line.GetWeight();
        if (shape.GetFrame() != null)
        {
            offset = Math.Max(shape.GetWidth(), shape.GetHeight()) * (Convert.ToSingle(shape.GetFrame().AdjustValues[0]) - 50000f) / 100000f;
        }
        else
        {
            // Example: width 200 and height 50 without a frame give offset 100, equal to half the
            // width, so extraWidth becomes weight / 2 + 0.
            offset = Math.Max(shape.GetWidth(), shape.GetHeight()) * 50000f / 100000f;
        }

        if (line.GetBeginArrowKind() != ArrowKind.None)
        {
            GetEndMargins(line.GetBeginArrowKind(), line.GetBeginArrowLength(), line.GetBeginArrowWidth(), line, ref unusedMargin, ref beginMargin);
        }
        if (line.GetEndArrowKind() != ArrowKind.None)
        {
            GetEndMargins(line.GetEndArrowKind(), line.GetEndArrowLength(), line.GetEndArrowWidth(), line, ref unusedMargin, ref endMargin);
        }

        if (shape.GetWidth() > shape.GetHeight())
        {
            extraHeight += weight + beginMargin + endMargin;
            if (Math.Abs(offset) >= shape.GetWidth() / 2f)
            {
                extraWidth += weight / 2f + Math.Abs(offset) - shape.GetWidth() / 2f;
            }
        }
        else
        {
            // Assigned rather than added; extraWidth is still 0 at this point, so the result
            // matches an addition.
            extraWidth = weight + beginMargin + endMargin;
            if (Math.Abs(offset) >= shape.GetHeight() / 2f)
            {
                extraHeight += weight / 2f + Math.Abs(offset) - shape.GetHeight() / 2f;
            }
        }

        RectangleF rect = shape.GetRectangle();
        return new RectangleF(shape.GetLeft(), shape.GetTop(), rect.Width + extraWidth, rect.Height + extraHeight);
    }
    /// <summary>
    /// Sets the length and width margins of one arrow head through its ref parameters. For weights
    /// up to 1 the values depend on the kind and the width class, and length is not read; a kind
    /// not listed leaves both refs as they came in. Heavier lines ignore the kind and take 3 or 5
    /// from the length and width classes.
    /// </summary>
    private static void GetEndMargins(ArrowKind kind, ArrowLengthSize length, ArrowHeightKind width, LineEndSettings line, ref float lengthMargin, ref float widthMargin)
    {
        if (line.GetWeight() <= 1f)
        {
            switch (kind)
            {
                case ArrowKind.Triangle:
                case ArrowKind.Diamond:
                case ArrowKind.Oval:
                case ArrowKind.Stealth:
                    // Example: a Triangle with Medium width on a 0.75 line gives lengthMargin 4
                    // and widthMargin 6.
                    lengthMargin = 4f;
                    break;
                case ArrowKind.Arrow:
                    lengthMargin = 8f;
                    break;
            }

            if (width == ArrowHeightKind.Narrow)
            {
                switch (kind)
                {
                    case ArrowKind.Triangle:
                    case ArrowKind.Diamond:
                    case ArrowKind.Oval:
                    case ArrowKind.Stealth:
                        widthMargin = 4f;
                        break;
                    case ArrowKind.Arrow:
                        widthMargin = 8f;
                        break;
                }
            }
            else if (width == ArrowHeightKind.Medium)
            {
                switch (kind)
                {
                    case ArrowKind.Triangle:
                        widthMargin = 6f;
                        break;
                    case ArrowKind.Diamond:
                    case ArrowKind.Oval:
                    case ArrowKind.Stealth:
                        widthMargin = 4f;
                        break;
                    case ArrowKind.Arrow:
                        widthMargin = 10f;
                        break;
                }
            }
            else
            {
                switch (kind)
                {
                    case ArrowKind.Triangle:
                    case ArrowKind.Diamond:
                    case ArrowKind.Oval:
                    case ArrowKind.Stealth:
                        widthMargin = 6f;
                        break;
                    case ArrowKind.Arrow:
                        widthMargin = 10f;
                        break;
                }
            }
            // Returning here keeps the weight-above-1 values below from overwriting these.
            return;
        }

        // Example: weight 2 with Long length and Wide width gives 5 and 5; Short and Narrow give 3
        // and 3.
        if (length == ArrowLengthSize.Short || length == ArrowLengthSize.Medium)
        {
            lengthMargin = 3f;
        }
        else
        {
            lengthMargin = 5f;
        }
        if (width == ArrowHeightKind.Narrow || width == ArrowHeightKind.Medium)
        {
            widthMargin = 3f;
        }
        else
        {
            widthMargin = 5f;
        }
    }
    /// <summary>
    /// Finds the box of the shape's bubble path after rotation, and for the rounded rectangular
    /// callout after mirroring as well, then widens it by half the line weight on each side since a
    /// stroke spreads equally across its path.
    /// </summary>
    internal static RectangleF GetRotatedPathBounds(ShapeOptions2 shape, bool flipped)
    {
        RectangleF rect = shape.GetRectangle();
        GraphicsPath path = ShapePathFactory.BuildBubblePath((ShapeObject)shape, rect);
        Matrix matrix = new Matrix();
        float centerX;
        float centerY;
        // With vertical text on a locked shape the centre coordinates are taken swapped, X from
        // the rectangle's vertical middle and Y from its horizontal middle.
        if (shape.IsVerticalText() && shape.IsLocked())
        {
            centerX = rect.Y + rect.Height / 2f;
            centerY = rect.X + rect.Width / 2f;
        }
        else
        {
            centerX = rect.X + rect.Width / 2f;
            centerY = rect.Y + rect.Height / 2f;
        }
        if (shape.GetAutoShapeType() == AutoShapeType.RoundedRectangularCallout)
        {
            // The default matrix is disposed before being replaced. A scale of -1 with a
            // translation of twice the centre maps x to 2 * centerX - x, mirroring about the
            // centre; IsPrinted drives the horizontal mirror and IsLocked2 the vertical one.
            matrix.Dispose();
            matrix = new Matrix(shape.IsPrinted() ? -1 : 1, 0f, 0f, shape.IsLocked2() ? -1 : 1,
                shape.IsPrinted() ? DrawingUtils.KeepSize(centerX * 2f) : 0f,
                shape.IsLocked2() ? DrawingUtils.KeepSize(centerY * 2f) : 0f);
        }
        // RotateAt prepends by default, so the points are rotated about the centre before the
        // mirror is applied.
        matrix.RotateAt((float)shape.GetRotation(), new PointF(DrawingUtils.KeepSize(centerX), DrawingUtils.KeepSize(centerY)));
        // PathPoints hands back a copy, so the transformed points go into a new path with the
        // original point types instead of being written back.
        PointF[] points = path.PathPoints;
        matrix.TransformPoints(points);
        matrix.Dispose();
        GraphicsPath original = path;
        path = new GraphicsPath(points, original.PathTypes);
        original.Dispose();
        RectangleF bounds = path.GetBounds();
        path.Dispose();
        bounds.Inflate(shape.GetRightHandle().GetWeight() / 2f, shape.GetRightHandle().GetWeight() / 2f);
        return bounds;
    }
    /// <summary>
    /// Grows the callout box so it also holds the tip placed by the two adjust values, taken as
    /// fractions of 100000 of the width and height beyond the centre, then rotates the result with
    /// the shape. When flipped with vertical text, width and height are swapped and the box is
    /// turned by -90 degrees first.
    /// </summary>
    internal static RectangleF GetCalloutBounds(ShapeOptions2 shape, bool flipped)
    {
        RectangleF bound;
        if (flipped && shape.IsVerticalText())
        {
            bound = new RectangleF(shape.GetLeft(), shape.GetTop(), shape.GetHeight(), shape.GetWidth());
            bound = BrushFactory2.RotateRectangle(bound, -90f, bound);
        }
        else
        {
            bound = new RectangleF(shape.GetLeft(), shape.GetTop(), shape.GetWidth(), shape.GetHeight());
        }

        float adjustX;
        float adjustY;
        if (shape.GetFrame() != null)
        {
            adjustX = Convert.ToSingle(shape.GetFrame().AdjustValues[0]);
            adjustY = Convert.ToSingle(shape.GetFrame().AdjustValues[1]);
        }
        else
        {
            // Adjust values used when the shape has no frame.
            adjustX = -20473f;
            adjustY = 61957f;
        }

        // tipX and tipY are distances from the left and top edges using the absolute adjust
        // values; the signs only choose the quadrant below. Example: a 100 by 100 box with adjust
        // 30000 and 80000 gives tipX 80 and tipY 130.
        float tipX = bound.Width / 2f + bound.Width * Math.Abs(adjustX / 100000f);
        float tipY = bound.Height / 2f + bound.Height * Math.Abs(adjustY / 100000f);
        // A tip inside the box needs no growth, e.g. tipX 80 and tipY 70 for adjust 30000 and
        // 20000.
        if (tipX <= bound.Width && tipY <= bound.Height)
        {
            return bound;
        }

        float extraWidth = 0f;
        float extraHeight = 0f;
        float offsetX = 0f;
        float offsetY = 0f;
        // Angle of the box diagonal from the vertical in degrees, 45 for a square; the sectors
        // below use it to decide which edge the tip lies beyond.
        float diagonalAngle = (float)(Math.Atan(bound.Width / bound.Height) * 180d / Math.PI);
        float tipAngle;
        // tipY / tipX is never negative, so Atan yields 0 to 90 degrees, and the adjust signs move
        // it into one of four quadrants; in the example both are positive, giving about 58.4
        // degrees.
        if (adjustX > 0f && adjustY > 0f)
        {
            tipAngle = (float)(Math.Atan(tipY / tipX) * 180d / Math.PI);
        }
        else if (adjustX <= 0f && adjustY > 0f)
        {
            tipAngle = 180f - (float)(Math.Atan(tipY / tipX) * 180d / Math.PI);
        }
        else if (adjustX < 0f && adjustY <= 0f)
        {
            tipAngle = 180f + (float)(Math.Atan(tipY / tipX) * 180d / Math.PI);
        }
        else
        {
            tipAngle = 360f - (float)(Math.Atan(tipY / tipX) * 180d / Math.PI);
        }

        // Sector facing the bottom edge. Example continued: 58.4 lies between 45 and 135, so
        // extraHeight is 30, tipX 80 adds no width, and the angle is under 90 so there is no left
        // shift, giving 100 by 130.
        if (tipAngle >= 90f - diagonalAngle && tipAngle <= 90f + diagonalAngle)
        {
            extraHeight = tipY - bound.Height;
            if (tipX > bound.Width)
            {
                extraWidth = tipX - bound.Width;
            }
            if (tipAngle > 90f && tipAngle <= 90f + diagonalAngle)
            {
                offsetX = -extraWidth;
            }
        }
        else if (tipAngle >= 90f + diagonalAngle && tipAngle <= 180f + (90f - diagonalAngle))
        {
            // Sector facing the left edge: the box widens to the left, so X moves back by the
            // added width, and past 180 degrees the added height also moves Y up.
            extraWidth = tipX - bound.Width;
            offsetX = -extraWidth;
            if (tipY > bound.Height)
            {
                extraHeight = tipY - bound.Height;
            }
            if (tipAngle > 180f && tipAngle <= 180f + (90f - diagonalAngle))
            {
                offsetY = -extraHeight;
            }
        }
        else if (tipAngle >= 180f + (90f - diagonalAngle) && tipAngle <= 270f + diagonalAngle)
        {
            // Sector facing the top edge: Y moves up by the added height, and tips up to 270
            // degrees also move X left by any added width.
            extraHeight = tipY - bound.Height;
            offsetY = -extraHeight;
            if (tipX > bound.Width)
            {
                extraWidth = tipX - bound.Width;
            }
            if (tipAngle >= 180f + (90f - diagonalAngle) && tipAngle <= 270f)
            {
                offsetX = -extraWidth;
            }
        }
        else if (tipAngle >= 270f + diagonalAngle && tipAngle <= 360f)
        {
            // From 270 + diagonal to 360 the width grows to the right and any added height moves Y
            // up.
            extraWidth = tipX - bound.Width;
            if (tipY > bound.Height)
            {
                extraHeight = tipY - bound.Height;
            }
            offsetY = -extraHeight;
        }
        else if (tipAngle >= 0f && tipAngle <= 90f - diagonalAngle)
        {
            // From 0 to 90 - diagonal the box grows right and down with no shift.
            extraWidth = tipX - bound.Width;
            if (tipY > bound.Height)
            {
                extraHeight = tipY - bound.Height;
            }
        }

        RectangleF result = new RectangleF(bound.X + offsetX, bound.Y + offsetY, bound.Width + extraWidth, bound.Height + extraHeight);
        // BrushFactory2.RotateRectangle receives the unrotated bound, the shape rotation and the
        // grown rectangle, and its result is returned.
        result = BrushFactory2.RotateRectangle(bound, (float)shape.GetRotation(), result);
        return result;
    }
    /// <summary>
    /// Size of the box holding rect after turning it: since cos(90 - a) = sin a, the width is |W
    /// cos a| + |H sin a| and the height |W sin a| + |H cos a|. X and Y are kept, not re-centred.
    /// Taking rotation in degrees, 90 turns a 100 by 40 rect into 40 by 100, and 45 turns a 100 by
    /// 100 square into about 141.4 by 141.4.
    /// </summary>
    internal static RectangleF GetRotatedBounds(int rotation, RectangleF rect)
    {
        double angle = AngleConverter2.ToRadians(rotation);
        double angleTemp = AngleConverter2.ToRadians(90 - rotation);
        float w = (float)(rect.Width * Math.Sin(angle));
        float h = (float)(rect.Width * Math.Cos(angle));
        float newX = (float)(rect.Height * Math.Cos(angleTemp));
        float newY = (float)(rect.Height * Math.Sin(angleTemp));

        float additionalWidth = Math.Abs(h) + Math.Abs(newX);
        float additionalHeight = Math.Abs(w) + Math.Abs(newY);

        return new RectangleF(rect.X, rect.Y, additionalWidth, additionalHeight);
    }
    /// <summary>
    /// Uses the same rotated extent as GetRotatedBounds, then shifts the origin when the end has an
    /// arrow, grows each side by the full line weight and, when either end has an arrow, adds 4 to
    /// the shorter side.
    /// </summary>
    internal static RectangleF GetShadowBounds(ShapeOptions2 shape)
    {
        double angle = AngleConverter2.ToRadians(shape.GetRotation());
        double angleTemp = AngleConverter2.ToRadians(90 - shape.GetRotation());
        float w = (float)(shape.GetWidth() * Math.Sin(angle));
        float h = (float)(shape.GetWidth() * Math.Cos(angle));
        float newX = (float)(shape.GetHeight() * Math.Cos(angleTemp));
        float newY = (float)(shape.GetHeight() * Math.Sin(angleTemp));

        float additionalWidth = Math.Abs(h) + Math.Abs(newX);
        float additionalHeight = Math.Abs(w) + Math.Abs(newY);

        LineEndSettings line = shape.GetRightHandle();
        float x = shape.GetLeft();
        float y = shape.GetTop();
        if (line.GetEndArrowKind() != ArrowKind.None)
        {
            if (shape.IsVerticalText())
            {
                // With an end arrow the origin moves by 4 * cos(angle), along Y for vertical text
                // and along X otherwise; at rotation 0 that is 4.
                y = y + ((float)(4 * Math.Cos(angle)));
            }
            else
            {
                x = x + ((float)(4 * Math.Cos(angle)));
            }
        }

        RectangleF rec = new RectangleF(x, y, additionalWidth, additionalHeight);
        // Inflate moves each edge outward, so width and height each grow by 2 * weight; weight 1
        // on a 100 by 0 extent gives 102 by 2, starting one unit up and left.
        rec.Inflate(line.GetWeight(), line.GetWeight());

        if (line.GetBeginArrowKind() != ArrowKind.None || line.GetEndArrowKind() != ArrowKind.None)
        {
            // When the sides are equal the 4 goes to the height.
            if (rec.Width < rec.Height)
            {
                rec.Width = rec.Width + 4;
            }
            else
            {
                rec.Height = rec.Height + 4;
            }
        }
        return rec;
    }
    /// <summary>
    /// Same extent formula as GetRotatedBounds, taken from the shape's own size, rotation, left and
    /// top, with no allowance for line or arrows.
    /// </summary>
    internal static RectangleF GetRotatedExtent(ShapeOptions2 shape)
    {
        double angle = AngleConverter2.ToRadians(shape.GetRotation());
        double angleTemp = AngleConverter2.ToRadians(90 - shape.GetRotation());
        float w = (float)(shape.GetWidth() * Math.Sin(angle));
        float h = (float)(shape.GetWidth() * Math.Cos(angle));
        float newX = (float)(shape.GetHeight() * Math.Cos(angleTemp));
        float newY = (float)(shape.GetHeight() * Math.Sin(angleTemp));

        float additionalWidth = Math.Abs(h) + Math.Abs(newX);
        float additionalHeight = Math.Abs(w) + Math.Abs(newY);

        return new RectangleF(shape.GetLeft(), shape.GetTop(), additionalWidth, additionalHeight);
    }
    /// <summary>
    /// Tints the fill's fore color without looking at any gradient.
    /// </summary>
    private static Color TintColor(FillDescriptor format, float lum, float tint)
    {
        return TintColor(format.GetForeColor(), lum, tint);
    }
    /// <summary>
    /// Adds tint, truncated to an int, to each color channel, clamps to 0..255, then scales by lum
    /// and truncates again; alpha is kept. Example: R 100, tint 30.7 and lum 0.5 give 100 + 30 =
    /// 130, then 65.
    /// </summary>
    internal static Color TintColor(Color color, float lum, float tint)
    {
        int a = color.A;
        float r = (color.R + (int)tint);
        r = (float)(Math.Max(0, Math.Min(r, 255)));
        r = (float)(r * lum);
        float g = (color.G + (int)tint);
        g = (float)(Math.Max(0, Math.Min(g, 255)));
        g = (float)(g * lum);
        float b = (color.B + (int)tint);
        b = (float)(Math.Max(0, Math.Min(b, 255)));
        b = (float)(b * lum);
        return Color.FromArgb((int)a, (int)r, (int)g, (int)b);
    }
    /// <summary>
    /// Tints each color in the array taken from interpolationColors, writing into that array, and
    /// returns a new ColorBlend holding it with the same Positions.
    /// </summary>
    internal static ColorBlend TintColorBlend(ColorBlend interpolationColors, float lum, float tint)
    {
        Color[] colors = interpolationColors.Colors;
        for (int i = 0; i < colors.Length; i++)
        {
            colors[i] = TintColor(colors[i], lum, tint);
        }
        return new ColorBlend() { Colors = colors, Positions = interpolationColors.Positions };
    }
    /// <summary>
    /// A hidden fill gives a solid brush of Color.Empty. lum and tint reach only the solid case; a
    /// gradient brush comes from the gradient as is. With IsRoundFormula set, ResolveBrush receives
    /// the brush and the negation of RoundUseOriginal, and its result is returned instead.
    /// </summary>
    internal static Brush CreateFillBrush(FillDescriptor format, RectangleF rectangle, float lum, float tint)
    {
        if (format.IsHidden())
        {
            return new SolidBrush(Color.Empty);
        }
        Brush brush = null;

        if (format.IsGradient())
        {
            brush = format.GetGradient().CreateBrush(rectangle);
        }
        else
        {
            brush = new SolidBrush(TintColor(format, lum, tint));
        }

        if (format.IsRoundFormula)
        {
            brush = ResolveBrush(brush, !format.RoundUseOriginal);
        }
        return brush;
    }
    /// <summary>
    /// Same selection as the overload above, with the fore color used untinted.
    /// </summary>
    internal static Brush CreateFillBrush(FillDescriptor format, RectangleF rectangle)
    {
        if (format.IsHidden())
        {
            return new SolidBrush(Color.Empty);
        }
        Brush brush = null;

        if (format.IsGradient())
        {
            brush = format.GetGradient().CreateBrush(rectangle);
        }
        else
        {
            brush = new SolidBrush(format.GetForeColor());
        }

        if (format.IsRoundFormula)
        {
            brush = ResolveBrush(brush, !format.RoundUseOriginal);
        }
        return brush;
    }
    /// <summary>
    /// Shorthand for the path overload with isForText false.
    /// </summary>
    internal static Brush CreateFillBrush(FillDescriptor format, GraphicsPath gpath)
    {
        return CreateFillBrush(format, gpath, false);
    }

    internal static Brush CreateFillBrush(FillDescriptor format, GraphicsPath gpath, bool isForText)
    {
        if (format.IsHidden())
        {
            return new SolidBrush(Color.Empty);
        }
        // A gradient builds from the path with no pen and a factor of 1; otherwise a solid brush
        // of the fore color is used.
        Brush brush = format.IsGradient() ? format.GetGradient().CreateBrush(gpath, (LinePen)null, isForText, 1f) : new SolidBrush(format.GetForeColor());
        if (format.IsRoundFormula)
        {
            brush = ResolveBrush(brush, !format.RoundUseOriginal);
        }
        return brush;

    }
    /// <summary>
    /// Tries the tinted gradient with a fixed lum and zero tint, and falls back to a fixed opaque
    /// solid color whenever CreateGradientBrush yields null.
    /// </summary>
    internal static Brush CreateFallbackBrush(FillDescriptor format, GraphicsPath gpath)
    {
        Brush brush = CreateGradientBrush(format, gpath, 0.8039216f, 0);
        if (brush == null)
        {
            brush = new SolidBrush(Color.FromArgb(255, 184, 192, 199));
        }
        return brush;
    }
    /// <summary>
    /// Gives a tinted solid brush over the path's bounds for a non-gradient fill, or for a
    /// one-color gradient a brush whose blend colors are tinted. A gradient of any other fill kind,
    /// or a one-color brush of an unexpected type, gives null, which CreateFallbackBrush replaces.
    /// </summary>
    internal static Brush CreateGradientBrush(FillDescriptor format, GraphicsPath gpath, float lum, float tint)
    {
        Brush brush = null;
        if (format.IsGradient())
        {
            if (format.GetGradient().GetFillKind() == FillKind3.OneColor)
            {
                brush = CreateFillBrush(format, gpath);
                // A fore-color formula is expected to yield a LinearGradientBrush; any other brush
                // type is disposed and null is returned.
                if (format.GetGradient().GetColorFormula().GetColorType() == ColorFormulaType.ForeColor)
                {
                    LinearGradientBrush linearGradientBrush = brush as LinearGradientBrush;
                    if (linearGradientBrush != null)
                    {
                        // The tinted blend is assigned back so the brush actually uses it.
                        linearGradientBrush.InterpolationColors = TintColorBlend(linearGradientBrush.InterpolationColors, lum, tint);

                    }
                    else if (brush != null)
                    {
                        brush.Dispose();
                    }
                    brush = linearGradientBrush;
                }
                else
                {
                    // Other formula types are expected to yield a PathGradientFill, tinted through
                    // its setter; any other brush type is disposed and null is returned.
                    PathGradientFill gBrush = brush as PathGradientFill;
                    if (gBrush != null)
                    {
                        gBrush.SetInterpolationColors(TintColorBlend(gBrush.GetInterpolationColors(), lum, tint));
                    }
                    else if (brush != null)
                    {
                        brush.Dispose();
                    }
                    brush = gBrush;
                }
            }
        }
        else
        {
            RectangleF rectangle = gpath.GetBounds();
            brush = CreateFillBrush(format, rectangle, lum, tint);
        }
        return brush;
    }
    /// <summary>
    /// Remaps every color a brush carries through the ColorMapper. Solid and gradient brushes are
    /// changed in place and the same instance is returned, while image and hatch brushes are
    /// replaced by new ones. A null brush gives null, and a brush type not listed comes back
    /// unchanged.
    /// </summary>
    internal static Brush ApplyColorTransform(Brush brush, ColorMapper transform)
    {
        if (brush == null)
        {
            return null;
        }

        if (brush is SolidBrush)
        {
            SolidBrush solidBrush = (SolidBrush)brush;
            solidBrush.Color = transform.MapColor(solidBrush.Color);
        }
        else if (brush is LinearGradientBrush)
        {
            LinearGradientBrush tempBrush = (LinearGradientBrush)brush;
            // Both the two end colors and the interpolation blend are mapped; the blend is written
            // back only when the brush has one.
            tempBrush.LinearColors = transform.MapColors(tempBrush.LinearColors);
            ColorBlend colorBlend = tempBrush.InterpolationColors;
            if (colorBlend != null)
            {
                colorBlend.Colors = transform.MapColors(colorBlend.Colors);
                tempBrush.InterpolationColors = colorBlend;
            }
        }
        else if (brush is PathGradientBrush)
        {
            PathGradientBrush tempBrush = (PathGradientBrush)brush;
            // Centre, surround and blend colors are all mapped so the whole path gradient follows
            // the mapping.
            tempBrush.CenterColor = transform.MapColor(tempBrush.CenterColor);
            tempBrush.SurroundColors = transform.MapColors(tempBrush.SurroundColors);
            ColorBlend colorBlend = tempBrush.InterpolationColors;
            if (colorBlend != null)
            {
                colorBlend.Colors = transform.MapColors(colorBlend.Colors);
                tempBrush.InterpolationColors = colorBlend;
            }
        }
        else if (brush is PathGradientFill)
        {
            PathGradientFill tempBrush = (PathGradientFill)brush;
            tempBrush.SetCenterColor(transform.MapColor(tempBrush.GetCenterColor()));
            tempBrush.SetSurroundColors(transform.MapColors(tempBrush.GetSurroundColors()));
            ColorBlend colorBlend = tempBrush.GetInterpolationColors();
            if (colorBlend != null)
            {
                colorBlend.Colors = transform.MapColors(colorBlend.Colors);
                tempBrush.SetInterpolationColors(colorBlend);
            }
        }
        else if (brush is ImageBrush)
        {
            ImageBrush imageBrush = (ImageBrush)brush;
            // The image is copied into a new Bitmap and each pixel is mapped with GetPixel and
            // SetPixel, so the cost grows with width times height; the new brush keeps the old
            // bounds.
            Bitmap bmp = new Bitmap(imageBrush.GetImage());
            for (int x = 0; x < bmp.Width; x++)
            {
                for (int y = 0; y < bmp.Height; y++)
                {
                    Color c = transform.MapColor(bmp.GetPixel(x, y));
                    bmp.SetPixel(x, y, c);
                }
            }
            return new ImageBrush((Image)bmp, imageBrush.GetBounds());
        }
        else if (brush is HatchBrushWrapper)
        {
            HatchBrushWrapper setBrush = (HatchBrushWrapper)brush;
            // Rebuilt with the same hatch style and both its colors mapped.
            brush = new HatchBrushWrapper(setBrush.GetHatchStyle(), transform.MapColor(setBrush.GetForegroundColor()), transform.MapColor(setBrush.GetBackgroundColor()));
        }
        return brush;
    }

}
