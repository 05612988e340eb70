/*
 * Builds the closed outline of a four-way arrow: a central box with an arrow reaching out from
 * each side to the middle of one edge of the given rectangle. Adjust values are matched by IDs 327
 * to 330, or read by position when all four are present. Each one becomes a distance by
 * multiplying by the rectangle's width or height and dividing by Proportion, and an absent ID
 * falls back to a fixed constant. The 32 corner points are then laid out clockwise from the left
 * tip and added to a GraphicsPath as one polygon.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// The constructor passes the graphics, position and shape record straight to BaseShape, and
    /// GenerateRoundedGraph is the only override here.
    /// </summary>
    internal class ShapeQuadArrowCalloutShape2003 : BaseShape
    {
        internal ShapeQuadArrowCalloutShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape) : base(g, x, y, shape)
        {
        }
        /// <summary>
        /// Reads _shape.Geometry.AdjustValues and returns a path sized to rectangle, changing no
        /// state. Every adjust value is converted twice, once against Width and once against
        /// Height, because the same number sets distances on both axes. The Width result gives
        /// horizontal offsets and the Height result gives vertical ones, so the arms stretch
        /// independently with the rectangle.
        /// </summary>
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            // The path is created on each call and handed to the caller, which takes ownership of
            // it.
            GraphicsPath gp = new GraphicsPath();
            // Each pair shares one adjust value. adj3/adj4 (ID 327) are the half-width and
            // half-height of the central box, adj1/adj2 (ID 328) place the arrowhead wing points,
            // dx1/dx2 (ID 329) set how deep each arrowhead base sits from its edge, and dy1/dy2
            // (ID 330) place the shaft edges. All start at 0, and in the three- and two-value
            // cases an ID combination that matches no branch leaves every one of them at 0.
            float adj4 = 0.0f, adj3 = 0.0f, adj2 = 0.0f, adj1 = 0.0f, dx1 = 0.0f, dy1 = 0.0f, dx2 = 0.0f, dy2 = 0.0f;
            // Eight points per quarter turn, each quarter starting with an arrow tip: indices 0,
            // 8, 16 and 24 are the left, top, right and bottom tips.
            PointF[] p = new PointF[32];
            // The branch depends first on how many adjust values exist and then on which IDs they
            // carry. A missing 327, 328, 329 or 330 falls back to the constant 5368, 8048, 2716 or
            // 9468 respectively.
            switch (_shape.Geometry.AdjustValues.Count)
            {
                // With four values the IDs are not checked. Index 0 feeds adj3/adj4, 1 feeds
                // adj1/adj2, 2 feeds dx1/dx2 and 3 feeds dy1/dy2, which agrees with the ID-based
                // branches only when the list is ordered 327, 328, 329, 330.
                case 4:
                    // Example: for a 200 by 100 rectangle and a value equal to Proportion / 4,
                    // adj4 = 100 * 0.25 = 25 and adj3 = 200 * 0.25 = 50. The central box then
                    // spans x 50 to 150 and y 25 to 75 within the rectangle.
                    adj4 = rectangle.Height * ((Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value)) / Proportion);
                    adj3 = rectangle.Width * ((Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value)) / Proportion);
                    adj2 = rectangle.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                    adj1 = rectangle.Width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                    dx2 = rectangle.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[2]).Value) / Proportion;
                    dx1 = rectangle.Width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[2]).Value) / Proportion;
                    dy2 = rectangle.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[3]).Value) / Proportion;
                    dy1 = rectangle.Width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[3]).Value) / Proportion;
                    break;
                case 3:
                    // Three values means one of the four IDs is absent, and each of the four
                    // branches covers one choice of which. Every test checks positions 0, 1 and 2
                    // against fixed IDs, so the list must be in ascending ID order to match. Any
                    // other combination matches no branch.
                    if ((((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == 328) && ((AgdShape)_shape.Geometry.AdjustValues[2]).ID == 329)
                    {
                        adj4 = rectangle.Height * ((Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value)) / Proportion);
                        adj3 = rectangle.Width * ((Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value)) / Proportion);
                        adj2 = rectangle.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                        adj1 = rectangle.Width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                        dx2 = rectangle.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[2]).Value) / Proportion;
                        dx1 = rectangle.Width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[2]).Value) / Proportion;
                        // 330 is absent here, so dy1/dy2 use 9468.
                        dy2 = rectangle.Height * 9468f / Proportion;
                        dy1 = rectangle.Width * 9468f / Proportion;
                    }
                    else if ((((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == 329) && ((AgdShape)_shape.Geometry.AdjustValues[2]).ID == 330)
                    {
                        adj4 = rectangle.Height * ((Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value)) / Proportion);
                        adj3 = rectangle.Width * ((Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value)) / Proportion);
                        // 328 is absent, so the wing points adj1/adj2 use 8048.
                        adj2 = rectangle.Height * 8048 / Proportion;
                        adj1 = rectangle.Width * 8048 / Proportion;
                        dx2 = rectangle.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                        dx1 = rectangle.Width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                        dy2 = rectangle.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[2]).Value) / Proportion;
                        dy1 = rectangle.Width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[2]).Value) / Proportion;
                    }
                    else if ((((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 328 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == 329) && ((AgdShape)_shape.Geometry.AdjustValues[2]).ID == 330)
                    {
                        // 327 is absent, so the central box size comes from 5368.
                        adj4 = rectangle.Height * (5368f / Proportion);
                        adj3 = rectangle.Width * 5368f / Proportion;
                        adj2 = rectangle.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion;
                        adj1 = rectangle.Width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion;
                        dx2 = rectangle.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                        dx1 = rectangle.Width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                        dy2 = rectangle.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[2]).Value) / Proportion;
                        dy1 = rectangle.Width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[2]).Value) / Proportion;
                    }
                    else if ((((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == 328) && ((AgdShape)_shape.Geometry.AdjustValues[2]).ID == 330)
                    {
                        adj4 = rectangle.Height * ((Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value)) / Proportion);
                        adj3 = rectangle.Width * ((Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value)) / Proportion);
                        adj2 = rectangle.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                        adj1 = rectangle.Width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                        // 329 is absent, so the arrowhead depth dx1/dx2 uses 2716.
                        dx2 = rectangle.Height * 2716 / Proportion;
                        dx1 = rectangle.Width * 2716 / Proportion;
                        dy2 = rectangle.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[2]).Value) / Proportion;
                        dy1 = rectangle.Width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[2]).Value) / Proportion;
                    }
                    break;
                case 2:
                    // Two values: six branches, one for each pair of IDs in ascending order, each
                    // filling the two absent IDs from their constants. A pair stored in descending
                    // order matches none of them.
                    if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == 328)
                    {
                        adj4 = rectangle.Height * ((Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value)) / Proportion);
                        adj3 = rectangle.Width * ((Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value)) / Proportion);
                        adj2 = rectangle.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                        adj1 = rectangle.Width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                        dx2 = rectangle.Height * 2716 / Proportion;
                        dx1 = rectangle.Width * 2716 / Proportion;
                        dy2 = rectangle.Height * 9468f / Proportion;
                        dy1 = rectangle.Width * 9468f / Proportion;
                    }
                    else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == 329)
                    {
                        adj4 = rectangle.Height * ((Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value)) / Proportion);
                        adj3 = rectangle.Width * ((Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value)) / Proportion);
                        adj2 = rectangle.Height * 8048 / Proportion;
                        adj1 = rectangle.Width * 8048 / Proportion;
                        dx2 = rectangle.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                        dx1 = rectangle.Width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                        dy2 = rectangle.Height * 9468f / Proportion;
                        dy1 = rectangle.Width * 9468f / Proportion;
                    }
                    else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == 330)
                    {
                        // Only the box size and the shaft edges are given; wings and arrowhead
                        // depth use 8048 and 2716.
                        adj4 = rectangle.Height * ((Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value)) / Proportion);
                        adj3 = rectangle.Width * ((Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value)) / Proportion);
                        adj2 = rectangle.Height * 8048 / Proportion;
                        adj1 = rectangle.Width * 8048 / Proportion;
                        dx2 = rectangle.Height * 2716 / Proportion;
                        dx1 = rectangle.Width * 2716 / Proportion;
                        dy2 = rectangle.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                        dy1 = rectangle.Width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                    }
                    else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 328 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == 329)
                    {
                        adj4 = rectangle.Height * (5368f / Proportion);
                        adj3 = rectangle.Width * 5368f / Proportion;
                        adj2 = rectangle.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion;
                        adj1 = rectangle.Width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion;
                        dx2 = rectangle.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                        dx1 = rectangle.Width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                        dy2 = rectangle.Height * 9468f / Proportion;
                        dy1 = rectangle.Width * 9468f / Proportion;
                    }
                    else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 328 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == 330)
                    {
                        adj4 = rectangle.Height * (5368f / Proportion);
                        adj3 = rectangle.Width * 5368f / Proportion;
                        adj2 = rectangle.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion;
                        adj1 = rectangle.Width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion;
                        dx2 = rectangle.Height * 2716 / Proportion;
                        dx1 = rectangle.Width * 2716 / Proportion;
                        dy2 = rectangle.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                        dy1 = rectangle.Width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                    }
                    else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 329 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == 330)
                    {
                        // Only arrowhead depth and shaft edges are given; the box and the wings
                        // both take their constants.
                        adj4 = rectangle.Height * (5368f / Proportion);
                        adj3 = rectangle.Width * 5368f / Proportion;
                        adj2 = rectangle.Height * 8048 / Proportion;
                        adj1 = rectangle.Width * 8048 / Proportion;
                        dx2 = rectangle.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion;
                        dx1 = rectangle.Width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion;
                        dy2 = rectangle.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                        dy1 = rectangle.Width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                    }
                    break;
                case 1:
                    // One value: IDs 327, 328 and 329 are tested in turn, and the three distances
                    // not carried by the value keep their constants.
                    if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 327)
                    {
                        adj4 = rectangle.Height * ((Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value)) / Proportion);
                        adj3 = rectangle.Width * ((Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value)) / Proportion);
                        adj2 = rectangle.Height * 8048 / Proportion;
                        adj1 = rectangle.Width * 8048 / Proportion;
                        dx2 = rectangle.Height * 2716 / Proportion;
                        dx1 = rectangle.Width * 2716 / Proportion;
                        dy2 = rectangle.Height * 9468f / Proportion;
                        dy1 = rectangle.Width * 9468f / Proportion;
                    }
                    else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 328)
                    {
                        adj4 = rectangle.Height * (5368f / Proportion);
                        adj3 = rectangle.Width * 5368f / Proportion;
                        adj2 = rectangle.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion;
                        adj1 = rectangle.Width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion;
                        dx2 = rectangle.Height * 2716 / Proportion;
                        dx1 = rectangle.Width * 2716 / Proportion;
                        dy2 = rectangle.Height * 9468f / Proportion;
                        dy1 = rectangle.Width * 9468f / Proportion;
                    }
                    else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 329)
                    {
                        adj4 = rectangle.Height * (5368f / Proportion);
                        adj3 = rectangle.Width * 5368f / Proportion;
                        adj2 = rectangle.Height * 8048 / Proportion;
                        adj1 = rectangle.Width * 8048 / Proportion;
                        dx2 = rectangle.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion;
                        dx1 = rectangle.Width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion;
                        dy2 = rectangle.Height * 9468f / Proportion;
                        dy1 = rectangle.Width * 9468f / Proportion;
                    }
                    else
                    {
                        // Any ID other than 327, 328 and 329 is read as the 330 value and sets
                        // dy1/dy2, whatever that ID is.
                        adj4 = rectangle.Height * (5368f / Proportion);
                        adj3 = rectangle.Width * 5368f / Proportion;
                        adj2 = rectangle.Height * 8048 / Proportion;
                        adj1 = rectangle.Width * 8048 / Proportion;
                        dx2 = rectangle.Height * 2716 / Proportion;
                        dx1 = rectangle.Width * 2716 / Proportion;
                        dy2 = rectangle.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion;
                        dy1 = rectangle.Width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion;
                    }
                    break;
                default:
                    // Reached with no adjust values or with more than four, so every distance
                    // comes from the constants.
                    adj4 = rectangle.Height * (5368f / Proportion);
                    adj3 = rectangle.Width * 5368f / Proportion;
                    adj2 = rectangle.Height * 8048 / Proportion;
                    adj1 = rectangle.Width * 8048 / Proportion;
                    dx2 = rectangle.Height * 2716 / Proportion;
                    dx1 = rectangle.Width * 2716 / Proportion;
                    dy2 = rectangle.Height * 9468f / Proportion;
                    dy1 = rectangle.Width * 9468f / Proportion;
                    break;
            }
            // (rectangle.Width - adj3 * 2) / 2 below equals Width / 2 - adj3, the left edge of the
            // central box, and (rectangle.Height - adj4 * 2) / 2 is its top edge. Subtracting
            // these from Width and Height gives the right and bottom edges. The walk runs
            // clockwise on screen, where y grows downward, starting at the tip in the middle of
            // the left edge.
            p[0] = new PointF(rectangle.X, rectangle.Y + rectangle.Height / 2);
            // Left arm, upper side: the wing point at depth dx1 and at adj2 from the top, back in
            // to the shaft edge at dy2, along the shaft to the box, then up to the box's top-left
            // corner.
            p[1] = new PointF(rectangle.X + dx1, rectangle.Y + adj2);
            p[2] = new PointF(rectangle.X + dx1, rectangle.Y + dy2);
            p[3] = new PointF(rectangle.X + (rectangle.Width - adj3 * 2) / 2, rectangle.Y + dy2);
            p[4] = new PointF(rectangle.X + (rectangle.Width - adj3 * 2) / 2, rectangle.Y + (rectangle.Height - adj4 * 2) / 2);
            // From that corner across to the top arm's shaft at x = dy1, up to its arrowhead base
            // at dx2, then out to the wing at adj1.
            p[5] = new PointF(rectangle.X + dy1, rectangle.Y + (rectangle.Height - adj4 * 2) / 2);
            p[6] = new PointF(rectangle.X + dy1, rectangle.Y + dx2);
            p[7] = new PointF(rectangle.X + adj1, rectangle.Y + dx2);

            // Top tip, centred on the top edge.
            p[8] = new PointF(rectangle.X + rectangle.Width / 2, rectangle.Y);

            // Points 9 to 15 mirror points 7 down to 1 about the vertical centre line, with every
            // x offset measured from the right edge instead of the left.
            p[9] = new PointF(rectangle.X + rectangle.Width - adj1, rectangle.Y + dx2);
            p[10] = new PointF(rectangle.X + rectangle.Width - dy1, rectangle.Y + dx2);
            p[11] = new PointF(rectangle.X + rectangle.Width - dy1, rectangle.Y + (rectangle.Height - adj4 * 2) / 2);
            p[12] = new PointF(rectangle.X + (rectangle.Width - (rectangle.Width - adj3 * 2) / 2), rectangle.Y + (rectangle.Height - adj4 * 2) / 2);
            p[13] = new PointF(rectangle.X + (rectangle.Width - (rectangle.Width - adj3 * 2) / 2), rectangle.Y + dy2);
            p[14] = new PointF(rectangle.X + rectangle.Width - dx1, rectangle.Y + dy2);
            p[15] = new PointF(rectangle.X + rectangle.Width - dx1, rectangle.Y + adj2);

            // Right tip, centred on the right edge.
            p[16] = new PointF(rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height / 2);

            // Points 17 to 23 mirror points 15 down to 9 about the horizontal centre line, with
            // every y offset measured from the bottom edge.
            p[17] = new PointF(rectangle.X + rectangle.Width - dx1, rectangle.Y + rectangle.Height - adj2);
            p[18] = new PointF(rectangle.X + rectangle.Width - dx1, rectangle.Y + rectangle.Height - dy2);
            p[19] = new PointF(rectangle.X + rectangle.Width - (rectangle.Width - adj3 * 2) / 2, rectangle.Y + rectangle.Height - dy2);
            p[20] = new PointF(rectangle.X + (rectangle.Width - (rectangle.Width - adj3 * 2) / 2), rectangle.Y + rectangle.Height - (rectangle.Height - adj4 * 2) / 2);
            p[21] = new PointF(rectangle.X + (rectangle.Width - dy1), rectangle.Y + rectangle.Height - (rectangle.Height - adj4 * 2) / 2);
            p[22] = new PointF(rectangle.X + rectangle.Width - dy1, rectangle.Y + rectangle.Height - dx2);
            p[23] = new PointF(rectangle.X + rectangle.Width - adj1, rectangle.Y + rectangle.Height - dx2);

            // Bottom tip, centred on the bottom edge.
            p[24] = new PointF(rectangle.X + rectangle.Width / 2, rectangle.Y + rectangle.Height);

            // Points 25 to 31 mirror points 23 down to 17 back onto the left side, ending just
            // below the left tip.
            p[25] = new PointF(rectangle.X + adj1, rectangle.Y + rectangle.Height - dx2);
            p[26] = new PointF(rectangle.X + dy1, rectangle.Y + rectangle.Height - dx2);
            p[27] = new PointF(rectangle.X + dy1, rectangle.Y + rectangle.Height - (rectangle.Height - adj4 * 2) / 2);
            p[28] = new PointF(rectangle.X + (rectangle.Width - adj3 * 2) / 2, rectangle.Y + rectangle.Height - (rectangle.Height - adj4 * 2) / 2);
            p[29] = new PointF(rectangle.X + (rectangle.Width - adj3 * 2) / 2, rectangle.Y + rectangle.Height - dy2);
            p[30] = new PointF(rectangle.X + dx1, rectangle.Y + rectangle.Height - dy2);
            p[31] = new PointF(rectangle.X + dx1, rectangle.Y + rectangle.Height - adj2);
            // AddPolygon joins the last point back to the first, so the closing segment from point
            // 31 to the left tip needs no extra entry.
            gp.AddPolygon(p);
            return gp;
        }
    }
}
