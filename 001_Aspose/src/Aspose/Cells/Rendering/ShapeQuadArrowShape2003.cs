/*
 * Builds the closed 24-point outline of a four-way arrow: four arrows meeting in a cross, each
 * with its tip at the middle of one edge of the given rectangle. Up to three adjust values are
 * matched by ID 327 to 329, or read by position when all three are present. They become adj1 and
 * adj2, scaled by width, and adj3, scaled by height. These reduce to a few offsets, and the points
 * are laid out clockwise from the top-left wing and added to a GraphicsPath as one polygon.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
namespace Aspose.Cells.Rendering
{
    internal class ShapeQuadArrowShape2003 : BaseShape
    {
        internal ShapeQuadArrowShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape) : base(g, x, y, shape)
        {
        }
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            // All 24 entries are overwritten below; the zeros only size the array.
            PointF[] pf = new PointF[]
            {
                new PointF(0, 0),
                new PointF(0, 0),
                new PointF(0, 0),
                new PointF(0, 0),
                new PointF(0, 0),
                new PointF(0, 0),
                new PointF(0, 0),
                new PointF(0, 0),
                new PointF(0, 0),
                new PointF(0, 0),
                new PointF(0, 0),
                new PointF(0, 0),
                new PointF(0, 0),
                new PointF(0, 0),
                new PointF(0, 0),
                new PointF(0, 0),
                new PointF(0, 0),
                new PointF(0, 0),
                new PointF(0, 0),
                new PointF(0, 0),
                new PointF(0, 0),
                new PointF(0, 0),
                new PointF(0, 0),
                new PointF(0, 0)
            };
            float x = rectangle.X;
            float y = rectangle.Y;
            float width = rectangle.Width;
            float height = rectangle.Height;
            float sh = 0;
            float sw = 0;
            float gw = 0;
            float adj1 = 0;
			float adj2 = 0;
			float adj3 = 0;
            // ID 327 feeds adj1, 328 feeds adj2 and 329 feeds adj3, and the branch depends on how
            // many values exist and which IDs they carry.
            switch (_shape.Geometry.AdjustValues.Count)
            {
                // With three values the IDs are not checked, and positions 0, 1 and 2 become adj1,
                // adj2 and adj3.
                case 3:
                    adj1 = width * (Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion);
                    adj2 = width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                    adj3 = height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[2]).Value) / Proportion;
                    break;
                case 2:
                    // Two values: the three branches cover each pair in ascending ID order, and
                    // any other pair leaves adj1, adj2 and adj3 at 0.
                    if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == 328)
                    {
                        adj1 = width * (Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion);
                        adj2 = width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                        // Missing IDs take 6444, 8661 or 4356 in the one- and two-value branches,
                        // while the no-value branch below uses 6524 and 8816 for adj1 and adj2.
                        adj3 = height * (4356f / Proportion);
                    }
                    else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == 329)
                    {
                        adj1 = width * (Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion);
                        adj2 = width * (8661f / Proportion);
                        adj3 = height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                    }
                    else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 328 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == 329)
                    {
                        adj1 = width * (6444f / Proportion);
                        adj2 = width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion;
                        adj3 = height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                    }
                    break;
                case 1:
                    if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 327)
                    {
                        adj1 = width * ((Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value)) / Proportion);
                        adj2 = width * (8661f / Proportion);
                        adj3 = height * (4356f / Proportion);
                    }
                    else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 328)
                    {
                        adj1 = width * (6444f / Proportion);
                        adj2 = width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion;
                        adj3 = height * (4356f / Proportion);
                    }
                    else
                    {
                        // Any ID other than 327 and 328 is read as the 329 value and sets adj3.
                        adj1 = width * (6444f / Proportion);
                        adj2 = width * (8661f / Proportion);
                        adj3 = height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion;
                    }
                    break;
                default:
                    // No adjust values, or more than three, means all three come from constants.
                    adj1 = width * (6524f / Proportion);
                    adj2 = width * (8816f / Proportion);
                    adj3 = height * (4356f / Proportion);
                    break;

            }
            // Since sw = width / 2 - adj1, p2 reduces to adj1 and p3_p5 reduces to adj2. p5 =
            // width / 2 - adj2 is half the shaft thickness, p8 = adj2 - adj1 is how far each wing
            // reaches past the shaft, and p3 (adj3) is the depth of every arrowhead from its edge.
            sh = width - adj2 * 2;
            sw = (width - adj1 * 2) / 2;
            gw = adj3;
            float p2 = width / 2 - sw;
            float p3 = gw;
			float p5 = sh / 2;
			float p8 = sw - sh / 2;
			float p3_p5 = width / 2 - p5;
            // Example: a 100 by 100 rectangle with adj1 = 20, adj2 = 40 and adj3 = 25 gives p2 =
            // 20, p5 = 10, p8 = 20 and p3_p5 = 40. The top head's wings sit at x 20 and 80 on y
            // 25, and its shaft runs from x 40 to 60. The right arm's shaft spans y 40 to 60, with
            // wings at y 20 and 80 on x 75.
            pf[0] = new PointF(x + p2, y + p3);
            pf[1] = new PointF(x + width / 2.0f, y);
            pf[2] = new PointF(x + width - p2, y + p3);
            pf[3] = new PointF(x + width - p3_p5, y + p3);
            // The side arms use the width-derived p5 and p8 as vertical offsets and the
            // height-derived p3 as a horizontal depth, so on a rectangle that is not square they
            // are not a rotated copy of the top and bottom arms.
            pf[4] = new PointF(x + width - p3_p5, y + height / 2.0f - p5);
            pf[5] = new PointF(x + width - p3, y + height / 2.0f - p5);
            pf[6] = new PointF(x + width - p3, y + height / 2.0f - p5 - p8);
            pf[7] = new PointF(x + width, y + height / 2.0f);
            pf[8] = new PointF(x + width - p3, y + height / 2.0f + p5 + p8);
            pf[9] = new PointF(x + width - p3, y + height / 2.0f + p5);
            pf[10] = new PointF(x + width - p3_p5, y + height / 2.0f + p5);
            pf[11] = new PointF(x + width - p3_p5, y + height - p3);
            pf[12] = new PointF(x + width - p2, y + height - p3);
            pf[13] = new PointF(x + width / 2.0f, y + height);
            pf[14] = new PointF(x + p2, y + height - p3);
            // From the bottom-left wing back in to the shaft edge at x + adj2 (p2 + p8), then out
            // along the left arm.
            pf[15] = new PointF(x + p2 + p8, y + height - p3);
            pf[16] = new PointF(x + p2 + p8, y + height / 2.0f + p5);
            pf[17] = new PointF(x + p3, y + height / 2.0f + p5);
            pf[18] = new PointF(x + p3, y + height / 2.0f + p5 + p8);
            pf[19] = new PointF(x, y + height / 2.0f);
            pf[20] = new PointF(x + p3, y + height / 2.0f - p5 - p8);
            pf[21] = new PointF(x + p3, y + height / 2.0f - p5);
            pf[22] = new PointF(x + p2 + p8, y + height / 2.0f - p5);
            pf[23] = new PointF(x + p2 + p8, y + p3);
            GraphicsPath gp = new GraphicsPath();
            // AddPolygon closes the figure by joining pf[23] back to pf[0], and the new path goes
            // to the caller.
            gp.AddPolygon(pf);
            return gp;
        }
    }
}
