/*
 * Builds the list of filled shapes that paint a rectangle with a two-colour gradient for a given
 * style and variant. Each shape pairs a region (the whole rectangle, a half, or a triangle) with a
 * TwoPointGradientBrush that runs from a start point in startColor to an end point in endColor.
 * Some variants split the area so that the gradient runs from two or four edges towards a shared
 * line or point. Callers draw the returned shapes in list order. An unmatched style or variant
 * leaves the list empty.
 */
using System;
using System.Collections;
using System.Drawing;
using Aspose.Cells.Drawing;

internal sealed class GradientFillFactory
{
    /// <summary>
    /// The result holds FilledShape objects. It is empty when the rectangle has zero width or
    /// height, or when no case matches the style and variant.
    /// </summary>
    internal static ArrayList BuildGradientBrushes(Color startColor, Color endColor, RectangleF bounds, GradientStyleType style, int variant)
    {
        PointF topLeft, topRight;
        FilledShape shape;
        ArrayList shapes;

        TwoPointGradientBrush brush;

        shapes = new ArrayList();

        // Only an exact zero size returns early; negative sizes fall through to the cases below.
        if (bounds.Width == 0 || bounds.Height == 0)
            return shapes;

        brush = null;
        shape = null;

        switch (style)
        {
        // This style varies the colour along the Y axis: both brush points share bounds.Left.
        // Variant 1 starts at the top and variant 2 starts at the bottom.
        case GradientStyleType.Horizontal:
            switch (variant)
            {
            case 1:
                brush = new TwoPointGradientBrush(bounds.Location, new PointF(bounds.Left, bounds.Bottom), startColor, endColor, 1);
                shape = FilledShape.FromRectangle(bounds);
                shape.SetBrush(brush);

                shapes.Add(shape);
                break;

            case 2:
                brush = new TwoPointGradientBrush(new PointF(bounds.Left, bounds.Bottom), bounds.Location, startColor, endColor, 1);
                shape = FilledShape.FromRectangle(bounds);
                shape.SetBrush(brush);

                shapes.Add(shape);
                break;

            // Two half-height bands both end in endColor at the middle line. With Top 0 and Height
            // 100, the upper band runs from y 0 to 50 and the lower band from y 100 back to 50.
            case 3:
                brush = new TwoPointGradientBrush(bounds.Location, new PointF(bounds.Left, bounds.Top + bounds.Height / 2), startColor, endColor, 1);
                shape = FilledShape.FromRectangle(new RectangleF(bounds.Location, new SizeF(bounds.Width, bounds.Height / 2)));
                shape.SetBrush(brush);

                shapes.Add(shape);

                brush = new TwoPointGradientBrush(new PointF(bounds.Left, bounds.Bottom), new PointF(bounds.Left, bounds.Top + bounds.Height / 2), startColor, endColor, 1);
                shape = FilledShape.FromRectangle(new RectangleF(bounds.Left, bounds.Top + bounds.Height / 2, bounds.Width, bounds.Height / 2));
                shape.SetBrush(brush);

                shapes.Add(shape);
                break;
            }
            break;

        // This style varies the colour along the X axis: both brush points share bounds.Top.
        // Variant 1 starts at the left and variant 2 starts at the right.
        case GradientStyleType.Vertical:
            switch (variant)
            {
            case 1:
                brush = new TwoPointGradientBrush(bounds.Location, new PointF(bounds.Right, bounds.Top), startColor, endColor, 1);
                shape = FilledShape.FromRectangle(bounds);
                shape.SetBrush(brush);

                shapes.Add(shape);
                break;

            case 2:
                brush = new TwoPointGradientBrush(new PointF(bounds.Right, bounds.Top), bounds.Location, startColor, endColor, 1);
                shape = FilledShape.FromRectangle(bounds);
                shape.SetBrush(brush);

                shapes.Add(shape);
                break;

            // Two half-width bands start at the outer edges and meet in endColor at the centre.
            // Right - Width/2 is the centre x, for example 50 for Left 0 and Width 100.
            case 3:
                brush = new TwoPointGradientBrush(bounds.Location, new PointF(bounds.Right - bounds.Width / 2, bounds.Top), startColor, endColor, 1);
                shape = FilledShape.FromRectangle(new RectangleF(bounds.Left, bounds.Top, bounds.Width / 2, bounds.Height));
                shape.SetBrush(brush);

                shapes.Add(shape);

                brush = new TwoPointGradientBrush(new PointF(bounds.Right, bounds.Top), new PointF(bounds.Right - bounds.Width / 2, bounds.Top), startColor, endColor, 1);
                shape = FilledShape.FromRectangle(new RectangleF(bounds.Left + bounds.Width / 2, bounds.Top, bounds.Width / 2, bounds.Height));
                shape.SetBrush(brush);

                shapes.Add(shape);
                break;
            }
            break;

        // Variants 1 and 2 run the gradient along the diagonal from the top-left corner to the
        // bottom-right corner, in opposite directions.
        case GradientStyleType.DiagonalUp:
            // beta, deltaLeft and the corner points declared in one section share the whole switch
            // block's scope. Later sections assign them before use.
            double beta;
            float deltaLeft;

            switch (variant)
            {
            case 1:
                brush = new TwoPointGradientBrush(bounds.Location, new PointF(bounds.Right, bounds.Bottom), startColor, endColor, 1);
                shape = FilledShape.FromRectangle(bounds);
                shape.SetBrush(brush);

                shapes.Add(shape);
                break;

            case 2:
                brush = new TwoPointGradientBrush(new PointF(bounds.Right, bounds.Bottom), bounds.Location, startColor, endColor, 1);
                shape = FilledShape.FromRectangle(bounds);
                shape.SetBrush(brush);

                shapes.Add(shape);
                break;

            // The brush end point is the foot of the perpendicular from the top-left corner onto
            // the diagonal that joins the bottom-left and top-right corners. With Width = Height =
            // 100, beta is 45 degrees, sin squared is 0.5, deltaLeft is 50 and tan is 1, so
            // deltaTop is 50 and the end point is the centre (50, 50).
            case 3:
                beta = Math.Atan2(bounds.Height, bounds.Width);
                deltaLeft = (float)(bounds.Width * Math.Sin(beta) * Math.Sin(beta));
                float deltaTop = (float)(deltaLeft * Math.Tan(beta));

                brush = new TwoPointGradientBrush(bounds.Location, new PointF(bounds.Left + deltaLeft, bounds.Bottom - deltaTop), startColor, endColor, 1);
                // This is the upper-left triangle above the bottom-left to top-right diagonal.
                shape = FilledShape.FromPoints(bounds.Location, new PointF(bounds.Right, bounds.Top), new PointF(bounds.Left, bounds.Bottom));
                shape.SetBrush(brush);

                shapes.Add(shape);

                // A two-point shape with a StrokePen in endColor draws the diagonal where both
                // triangles reach endColor.
                shape = FilledShape.FromPoints(new PointF(bounds.Left, bounds.Bottom), new PointF(bounds.Right, bounds.Top));
                shape.SetBrush(new StrokePen(endColor));

                shapes.Add(shape);

                // The lower-right triangle mirrors the first one. Its brush ends at the matching
                // foot point, seen from the bottom-right corner.
                brush = new TwoPointGradientBrush(new PointF(bounds.Right, bounds.Bottom), new PointF(bounds.Right - deltaLeft, bounds.Top + deltaTop), startColor, endColor, 1);
                shape = FilledShape.FromPoints(new PointF(bounds.Right, bounds.Bottom), new PointF(bounds.Right, bounds.Top), new PointF(bounds.Left, bounds.Bottom));
                shape.SetBrush(brush);

                shapes.Add(shape);
                break;
            }

            break;

        // Variant 1 runs from the top-right corner to the bottom-left corner, and variant 2 runs
        // the other way.
        case GradientStyleType.DiagonalDown:
            double alpha;
            float deltaRight;

            switch (variant)
            {
            case 1:
                brush = new TwoPointGradientBrush(new PointF(bounds.Right, bounds.Top), new PointF(bounds.Left, bounds.Bottom), startColor, endColor, 1);
                shape = FilledShape.FromRectangle(bounds);
                shape.SetBrush(brush);

                shapes.Add(shape);
                break;

            case 2:
                brush = new TwoPointGradientBrush(new PointF(bounds.Left, bounds.Bottom), new PointF(bounds.Right, bounds.Top), startColor, endColor, 1);
                shape = FilledShape.FromRectangle(bounds);
                shape.SetBrush(brush);

                shapes.Add(shape);
                break;

            // This mirrors DiagonalUp variant 3 about the other diagonal. The split line runs from
            // the top-left corner to the bottom-right corner. The brush end point is the foot of
            // the perpendicular from the top-right corner, which is the centre (50, 50) for a 100
            // by 100 rectangle.
            case 3:
                alpha = Math.Atan2(bounds.Height, bounds.Width);
                deltaRight = (float)(bounds.Width * Math.Sin(alpha) * Math.Sin(alpha));
                float deltaBottom = (float)(deltaRight * Math.Tan(alpha));

                brush = new TwoPointGradientBrush(new PointF(bounds.Right, bounds.Top), new PointF(bounds.Right - deltaRight, bounds.Bottom - deltaBottom), startColor, endColor, 1);
                shape = FilledShape.FromPoints(bounds.Location, new PointF(bounds.Right, bounds.Top), new PointF(bounds.Right, bounds.Bottom));
                shape.SetBrush(brush);

                shapes.Add(shape);

                shape = FilledShape.FromPoints(new PointF(bounds.Right, bounds.Bottom), new PointF(bounds.Left, bounds.Top));
                shape.SetBrush(new StrokePen(endColor));

                shapes.Add(shape);


                brush = new TwoPointGradientBrush(new PointF(bounds.Left, bounds.Bottom), new PointF(bounds.Left + deltaRight, bounds.Top + deltaBottom), startColor, endColor, 1);
                shape = FilledShape.FromPoints(new PointF(bounds.Right, bounds.Bottom), new PointF(bounds.Left, bounds.Bottom), bounds.Location);
                shape.SetBrush(brush);

                shapes.Add(shape);
                break;
            }
            break;

        // Four triangles meet at the centre and the variant is ignored. Each brush has endColor at
        // an outer edge and startColor at the centre line. For bounds (0, 0, 100, 60) the centre
        // is (50, 30).
        case GradientStyleType.FromCenter:
            PointF center = new PointF((bounds.Left + bounds.Right) / 2, (bounds.Top + bounds.Bottom) / 2);
            topLeft = new PointF(bounds.Left, bounds.Top);
            topRight = new PointF(bounds.Right, bounds.Top);
            PointF bottomRight = new PointF(bounds.Right, bounds.Bottom);
            PointF bottomLeft = new PointF(bounds.Left, bounds.Bottom);

            // The left triangle varies along X from the left edge to center.X, and the top
            // triangle varies along Y from the top edge to center.Y.
            brush = new TwoPointGradientBrush(new PointF(bounds.Left, bounds.Top), new PointF(center.X, bounds.Top), endColor, startColor, 1);
            shape = FilledShape.FromPoints(topLeft, center, bottomLeft);
            shape.SetBrush(brush);

            shapes.Add(shape);

            brush = new TwoPointGradientBrush(new PointF(bounds.Left, bounds.Top), new PointF(bounds.Left, center.Y), endColor, startColor, 1);
            shape = FilledShape.FromPoints(topLeft, center, topRight);
            shape.SetBrush(brush);

            shapes.Add(shape);

            brush = new TwoPointGradientBrush(new PointF(bounds.Right, bounds.Top), new PointF(center.X, bounds.Top), endColor, startColor, 1);
            shape = FilledShape.FromPoints(topRight, center, bottomRight);
            shape.SetBrush(brush);

            shapes.Add(shape);

            brush = new TwoPointGradientBrush(new PointF(bounds.Right, bounds.Bottom), new PointF(bounds.Right, center.Y), endColor, startColor, 1);
            shape = FilledShape.FromPoints(bottomRight, center, bottomLeft);
            shape.SetBrush(brush);

            shapes.Add(shape);
            break;

        // Two triangles split along a diagonal, and the variant selects the corner where
        // startColor gathers. Variant 1 puts it at the top-left, 2 at the top-right, 3 at the
        // bottom-left and 4 at the bottom-right.
        case GradientStyleType.FromCorner:
            // bottomRight and bottomLeft are declared in the FromCenter section. They are
            // reassigned here before use because that section's values are not available in this
            // one.
            topLeft = new PointF(bounds.Left, bounds.Top);
            topRight = new PointF(bounds.Right, bounds.Top);
            bottomRight = new PointF(bounds.Right, bounds.Bottom);
            bottomLeft = new PointF(bounds.Left, bounds.Bottom);

            switch (variant)
            {
            case 1:
                brush = new TwoPointGradientBrush(topLeft, topRight, startColor, endColor, 1);
                shape = FilledShape.FromPoints(topLeft, topRight, bottomRight);
                shape.SetBrush(brush);

                shapes.Add(shape);

                brush = new TwoPointGradientBrush(topLeft, bottomLeft, startColor, endColor, 1);
                shape = FilledShape.FromPoints(topLeft, bottomLeft, bottomRight);
                shape.SetBrush(brush);

                shapes.Add(shape);
                break;

            // The split runs from the top-right corner to the bottom-left corner. The upper
            // triangle is reversed so that startColor sits at the right edge, and the lower
            // triangle starts at the top.
            case 2:
                brush = new TwoPointGradientBrush(topLeft, topRight, endColor, startColor, 1);
                shape = FilledShape.FromPoints(topLeft, topRight, bottomLeft);
                shape.SetBrush(brush);

                shapes.Add(shape);

                brush = new TwoPointGradientBrush(topLeft, bottomLeft, startColor, endColor, 1);
                shape = FilledShape.FromPoints(topRight, bottomLeft, bottomRight);
                shape.SetBrush(brush);

                shapes.Add(shape);
                break;

            case 3:
                brush = new TwoPointGradientBrush(bottomLeft, topLeft, startColor, endColor, 1);
                shape = FilledShape.FromPoints(topLeft, topRight, bottomLeft);
                shape.SetBrush(brush);

                shapes.Add(shape);

                brush = new TwoPointGradientBrush(bottomLeft, bottomRight, startColor, endColor, 1);
                shape = FilledShape.FromPoints(topRight, bottomLeft, bottomRight);
                shape.SetBrush(brush);

                shapes.Add(shape);
                break;

            // Both brushes swap their colours, so startColor lies at the bottom and at the right
            // edge, which meet at the bottom-right corner.
            case 4:
                brush = new TwoPointGradientBrush(topRight, bottomRight, endColor, startColor, 1);
                shape = FilledShape.FromPoints(topLeft, topRight, bottomRight);
                shape.SetBrush(brush);

                shapes.Add(shape);

                brush = new TwoPointGradientBrush(bottomLeft, bottomRight, endColor, startColor, 1);
                shape = FilledShape.FromPoints(topLeft, bottomLeft, bottomRight);
                shape.SetBrush(brush);

                shapes.Add(shape);
                break;
            }

            break;
        }
        return shapes;
    }
}
