/*
 * Builds the outline of a box with one arrow pointing out of its left side and another out of its
 * right side, returned as a single 18-point polygon. Four lengths are resolved first: the box's
 * horizontal inset, the y of the heads' outer corners, the head length and the shaft's inset from
 * the top. Each adjust value carries an ID naming which of the four it sets, and any length not
 * supplied falls back to a fixed fraction of Proportion. The lengths are then turned into points
 * mirrored about the rectangle's centre lines, placed from rectangle.X and rectangle.Y rather than
 * from offset fields.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    internal class ShapeLeftRightArrowCalloutShape2003 : BaseShape
    {
        internal ShapeLeftRightArrowCalloutShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {
        }

        /// <summary>
        /// Unlike the arrow shapes, this ignores LineDrawType, so the same outline is built for
        /// every output type.
        /// </summary>
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            GraphicsPath path = new GraphicsPath();

            // h1 and h2 are derived heights and m and n are derived widths, all computed from tbx,
            // tby, tcx and tcy after the switch.
            float h1 = 0;
            float h2 = 0;
            float m = 0;
            float n = 0;
            float tbx = 0;
            float tby = 0;
            float tcx = 0;
            float tcy = 0;

            PointF[] tPoint = new PointF[18];

            // IDs map one to one: 0x147 feeds tbx, 0x148 tby, 0x149 tcx and 0x14a tcy, each as
            // Value / Proportion of the width or height. In the two- and three-value cases every
            // branch expects ascending ID order, so values in any other order match no branch.
            switch (_shape.Geometry.AdjustValues.Count)
            {
                // With four values the IDs are not checked, and position alone assigns tbx, tby,
                // tcx and tcy.
                case 4:
                    tbx = rectangle.Width * (Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion);
                    tby = rectangle.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                    tcx = rectangle.Width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[2]).Value) / Proportion;
                    tcy = rectangle.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[3]).Value) / Proportion;
                    break;
                // Three values leave out exactly one ID, and the four branches cover each possible
                // omission, giving the missing length its default fraction. If the IDs fit none of
                // them, all four lengths keep their initial 0.
                case 3:
                    if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 0x147 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == 0x148 && ((AgdShape)_shape.Geometry.AdjustValues[2]).ID == 0x149)
                    {
                        tbx = rectangle.Width * (Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion);
                        tby = rectangle.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                        tcx = rectangle.Width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[2]).Value) / Proportion;
                        tcy = rectangle.Height * 8193f / Proportion;
                    }
                    else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 0x147 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == 0x149 && ((AgdShape)_shape.Geometry.AdjustValues[2]).ID == 0x14a)
                    {
                        tbx = rectangle.Width * (Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion);
                        tby = rectangle.Height * 5200f / Proportion;
                        tcx = rectangle.Width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                        tcy = rectangle.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[2]).Value) / Proportion;
                    }
                    else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 0x148 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == 0x149 && ((AgdShape)_shape.Geometry.AdjustValues[2]).ID == 0x14a)
                    {
                        tbx = rectangle.Width * (5500f / Proportion);
                        tby = rectangle.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion;
                        tcx = rectangle.Width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                        tcy = rectangle.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[2]).Value) / Proportion;
                    }
                    else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 0x147 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == 0x148 && ((AgdShape)_shape.Geometry.AdjustValues[2]).ID == 0x14a)
                    {
                        tbx = rectangle.Width * (Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion);
                        tby = rectangle.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                        tcx = rectangle.Width * 2630f / Proportion;
                        tcy = rectangle.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[2]).Value) / Proportion;
                    }
                    break;
                // Two values can form six ascending ID pairs. Each pair has its own branch, which
                // fills the other two lengths with their defaults.
                case 2:
                    if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 0x147 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == 0x148)
                    {
                        tbx = rectangle.Width * (Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion);
                        tby = rectangle.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                        tcx = rectangle.Width * 2630f / Proportion;
                        tcy = rectangle.Height * 8193f / Proportion;
                    }
                    else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 0x147 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == 0x149)
                    {
                        tbx = rectangle.Width * (Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion);
                        tby = rectangle.Height * 5200f / Proportion;
                        tcx = rectangle.Width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                        tcy = rectangle.Height * 8193f / Proportion;
                    }
                    else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 0x147 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == 0x14a)
                    {
                        tbx = rectangle.Width * (Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion);
                        tby = rectangle.Height * 5200f / Proportion;
                        tcx = rectangle.Width * 2630f / Proportion;
                        tcy = rectangle.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                    }
                    else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 0x148 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == 0x149)
                    {
                        tbx = rectangle.Width * (5500f / Proportion);
                        tby = rectangle.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion;
                        tcx = rectangle.Width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                        tcy = rectangle.Height * 8193f / Proportion;
                    }
                    else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 0x148 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == 0x14a)
                    {
                        tbx = rectangle.Width * (5500f / Proportion);
                        tby = rectangle.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion;
                        tcx = rectangle.Width * 2630f / Proportion;
                        tcy = rectangle.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                    }
                    else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 0x149 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == 0x14a)
                    {
                        tbx = rectangle.Width * (5500f / Proportion);
                        tby = rectangle.Height * 5200f / Proportion;
                        tcx = rectangle.Width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion;
                        tcy = rectangle.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                    }
                    break;
                // A lone value goes to tbx, tby or tcx by its ID, and any other ID makes it tcy.
                case 1:
                    if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 0x147)
                    {
                        tbx = rectangle.Width * (Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion);
                        tby = rectangle.Height * 5200f / Proportion;
                        tcx = rectangle.Width * 2630f / Proportion;
                        tcy = rectangle.Height * 8193f / Proportion;
                    }
                    else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 0x148)
                    {
                        tbx = rectangle.Width * (5500f / Proportion);
                        tby = rectangle.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion;
                        tcx = rectangle.Width * 2630f / Proportion;
                        tcy = rectangle.Height * 8193f / Proportion;
                    }
                    else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 0x149)
                    {
                        tbx = rectangle.Width * (5500f / Proportion);
                        tby = rectangle.Height * 5200f / Proportion;
                        tcx = rectangle.Width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion;
                        tcy = rectangle.Height * 8193f / Proportion;
                    }
                    else
                    {
                        tbx = rectangle.Width * (5500f / Proportion);
                        tby = rectangle.Height * 5200f / Proportion;
                        tcx = rectangle.Width * 2630f / Proportion;
                        tcy = rectangle.Height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion;
                    }
                    break;
                // With no adjust values, or more than four, all four default fractions are used.
                default:
                    tbx = rectangle.Width * (5500f / Proportion);
                    tby = rectangle.Height * 5200f / Proportion;
                    tcx = rectangle.Width * 2630f / Proportion;
                    tcy = rectangle.Height * 8193f / Proportion;
                    break;
            }

            // h1 is the shaft's thickness, what is left of the height after tcy is taken off both
            // top and bottom. h2 is the distance from the centre line up to the heads' outer
            // corners, which therefore lie at rectangle.Y + tby.
            h1 = rectangle.Height - tcy * 2;
            h2 = (rectangle.Height / 2) - tby;
            // m is the head length measured in from each side edge. n is the box width left after
            // tbx is taken off both sides, so (Width - n) / 2 equals tbx.
            m = tcx;
            n = rectangle.Width - tbx * 2;

            // Worked example with Width 200, Height 100 and fractions tbx 0.25, tby 0.25, tcx
            // 0.12, tcy 0.375: h1 = 25, h2 = 25, m = 24 and n = 100. The box spans x 50 to 150,
            // the shaft spans y 37.5 to 62.5, and each head is 24 wide with corners at y 25 and
            // 75.
            tPoint[0] = new PointF(rectangle.X, rectangle.Y + rectangle.Height / 2);
            tPoint[1] = new PointF(rectangle.X + m, rectangle.Y + rectangle.Height / 2 - h2);
            // Points 2, 3, 6 and 7 lie on the shaft's upper edge at rectangle.Y + tcy, and the
            // path between points 3 and 6 climbs to the box's top edge and back down.
            tPoint[2] = new PointF(rectangle.X + m, rectangle.Y + rectangle.Height / 2 - h1 / 2);
            tPoint[3] = new PointF(rectangle.X + (rectangle.Width - n) / 2, rectangle.Y + rectangle.Height / 2 - h1 / 2);
            // Points 4 and 5 are the box's top corners, spanning x tbx to Width - tbx.
            tPoint[4] = new PointF(rectangle.X + (rectangle.Width - n) / 2, rectangle.Y);
            tPoint[5] = new PointF(rectangle.X + (rectangle.Width - n) / 2 + n, rectangle.Y);
            tPoint[6] = new PointF(rectangle.X + (rectangle.Width - n) / 2 + n, rectangle.Y + rectangle.Height / 2 - h1 / 2);
            tPoint[7] = new PointF(rectangle.X + rectangle.Width - m, rectangle.Y + rectangle.Height / 2 - h1 / 2);
            tPoint[8] = new PointF(rectangle.X + rectangle.Width - m, rectangle.Y + rectangle.Height / 2 - h2);
            // Point 9 is the right head's tip, and points 10 to 17 mirror points 8 down to 1 below
            // the centre line.
            tPoint[9] = new PointF(rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height / 2);
            tPoint[10] = new PointF(rectangle.X + rectangle.Width - m, rectangle.Y + rectangle.Height / 2 + h2);
            tPoint[11] = new PointF(rectangle.X + rectangle.Width - m, rectangle.Y + rectangle.Height / 2 - h1 / 2 + h1);
            tPoint[12] = new PointF(rectangle.X + (rectangle.Width - n) / 2 + n, rectangle.Y + rectangle.Height / 2 - h1 / 2 + h1);
            tPoint[13] = new PointF(rectangle.X + (rectangle.Width - n) / 2 + n, rectangle.Y + rectangle.Height);
            tPoint[14] = new PointF(rectangle.X + (rectangle.Width - n) / 2, rectangle.Y + rectangle.Height);
            tPoint[15] = new PointF(rectangle.X + (rectangle.Width - n) / 2, rectangle.Y + rectangle.Height / 2 - h1 / 2 + h1);
            tPoint[16] = new PointF(rectangle.X + m, rectangle.Y + rectangle.Height / 2 - h1 / 2 + h1);
            tPoint[17] = new PointF(rectangle.X + m, rectangle.Y + rectangle.Height / 2 + h2);

            // AddPolygon joins the points in array order and closes the figure, so the array must
            // walk once around the outline in order.
            path.AddPolygon(tPoint);
            return path;
        }
    }
}
