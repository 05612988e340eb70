/*
 * Builds the 17-point outline of a three-headed arrow, with heads pointing left, right and up (or
 * down), from the shape's bounding rectangle and its stored adjust values. GenerateRoundedGraph
 * first turns up to three adjust values into three lengths. Any value that is missing gets a fixed
 * default, chosen by the IDs that are present. It then derives the shaft and head offsets from
 * those lengths and picks a point list for the LineDrawType, rather than changing the graphics
 * transform. The points are returned as one closed polygon in a GraphicsPath.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing;

using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Effects;
using Aspose.Cells.FileFormats;
using Aspose.Cells.Rendering;
using Aspose.Cells.Rendering.Text;
using Aspose.Cells.Shapes;


namespace Aspose.Cells.Rendering
{
    //Compatible with Microsoft Excel 2003
    internal class ShapeLeftRightUpArrowShape2003 : BaseShape
    {
        /// <summary>
        /// No transform is set here, so flips and turns are handled only by the choice of point
        /// list in GenerateRoundedGraph.
        /// </summary>
        internal ShapeLeftRightUpArrowShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {

        }


        /// <summary>
        /// Every point is offset from rectangle.X and rectangle.Y, so the same outline can be
        /// placed at any origin.
        /// </summary>
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float x = rectangle.X, y = rectangle.Y, width = rectangle.Width, height = rectangle.Height;
            float h13 = 0, x4 = 0, x3 = 0, y4 = 0, y2 = 0, y1 = 0;

            // The count of adjust values decides which lengths come from the shape and which use
            // fixed defaults. Three values map in order to x3, y2 and y1. With fewer values, each
            // is matched by ID: 327 to x3, 328 to y2, 329 to y1. A count of zero or above three
            // uses all defaults.
            switch (_shape.Geometry.AdjustValues.Count)
            {
                case 3:
                    x3 = width * (Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion);
                    // y2 is scaled by width, like x3, because both are later subtracted from
                    // width.
                    y2 = width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                    y1 = height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[2]).Value) / Proportion;
                    break;
                case 2:
                    // With two values, only the ID pairs (327, 328), (327, 329) and (328, 329), in
                    // that order, are recognised; any other pair leaves all three lengths at zero.
                    if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == 328)
                    {
                        x3 = width * (Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion);
                        y2 = width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                        y1 = height * (Convert.ToSingle(6221) / Proportion);
                    }
                    else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == 329)
                    {
                        x3 = width * (Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion);
                        y2 = width * Convert.ToSingle(8661) / Proportion;
                        y1 = height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / (Proportion);
                    }
                    else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 328 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == 329)
                    {
                        x3 = width * (Convert.ToSingle(6444) / Proportion);
                        y2 = width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion;
                        y1 = height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / (Proportion);
                    }
                    break;
                // With one value, ID 327 or 328 selects x3 or y2; any other ID is taken as y1.
                case 1:
                    if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 327)
                    {
                        x3 = width * (Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion);
                        y2 = width * Convert.ToSingle(8661) / Proportion;
                        y1 = height * Convert.ToSingle(6221) / (Proportion);
                    }
                    else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 328)
                    {
                        x3 = width * (Convert.ToSingle(6444) / Proportion);
                        y2 = width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion;
                        y1 = height * Convert.ToSingle(6221) / (Proportion);
                    }
                    else
                    {
                        x3 = width * (Convert.ToSingle(6444) / Proportion);
                        y2 = width * Convert.ToSingle(8661) / (Proportion);
                        y1 = height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion;
                    }
                    break;
                default:
                    x3 = width * (Convert.ToSingle(6444) / Proportion);
                    y2 = width * Convert.ToSingle(8661) / (Proportion);
                    y1 = height * Convert.ToSingle(6221) / (Proportion);
                    break;
            }

            // h13 is the thickness of both shafts: the width left after taking y2 from each side.
            // Example: width 100 and y2 20 give h13 60.
            h13 = width - 2 * y2;
            y4 = y1;
            // x4 is how deep the up head is from the top, and how far each side head's base sits
            // from its tip. Example: x3 30 on width 100 gives (100 - 60) / 2 = 20.
            x4 = (width - 2 * x3)/2f;

            // The up head's outer corners sit m_y2 in from each side, so the head is 2 * y4 wide.
            // Example: y4 25 on width 100 gives 25, and the head spans 25 to 75.
            float m_y2 = width / 2 - y4;

            float m_x3 = x4;
            float m_y1 = h13 / 2;
            // m_y3 places the horizontal shaft so that the side tips, at height - m_y3 - m_y1,
            // land exactly y4 above the bottom edge, and the side heads span 2 * y4 vertically.
            float m_y3 = y4 - h13 / 2;

            // Left edge of the vertical shaft: half the width minus half the shaft. Example: width
            // 100 and h13 60 give 20.
            float m_x2 = width / 2 - m_y1;

            PointF[] points = new PointF[17];

            // Cases 1 and 4 share a point list, as do cases 2 and 3. The outline is symmetric left
            // to right, so a mirror in the y axis changes nothing, and a 180-degree turn looks the
            // same as a flip in the x axis.
            switch (_shape.LineDrawType)
            {
                case 1:
                case 4:
                    // The walk runs clockwise from the up head's left corner: the head (0-2), down
                    // the shaft's right edge (3-4), the right head (5-9), along the bottom of the
                    // horizontal shaft, the left head (11-13), then back up the vertical shaft's
                    // left edge (14-16).
                    points[0] = new PointF(x + m_y2, y + m_x3);
                    points[1] = new PointF(x + width / 2, y);
                    points[2] = new PointF(x + width - m_y2, y + m_x3);
                    points[3] = new PointF(x + width - m_x2, y + m_x3);
                    points[4] = new PointF(x + width - m_x2, y + height - m_y3 - 2 * m_y1);
                    points[5] = new PointF(x + width - m_x3, y + height - m_y3 - 2 * m_y1);
                    points[6] = new PointF(x + width - m_x3, y + height - 2 * m_y3 - 2 * m_y1);
                    points[7] = new PointF(x + width, y + height - m_y3 - m_y1);
                    points[8] = new PointF(x + width - m_x3, y + height);
                    points[9] = new PointF(x + width - m_x3, y + height - m_y3);
                    points[10] = new PointF(x + m_x3, y + height - m_y3);
                    points[11] = new PointF(x + m_x3, y + height);
                    points[12] = new PointF(x, y + height - m_y3 - m_y1);
                    points[13] = new PointF(x + m_x3, y + height - 2 * m_y3 - 2 * m_y1);
                    points[14] = new PointF(x + m_x3, y + height - m_y3 - 2 * m_y1);
                    points[15] = new PointF(x + m_x2, y + height - m_y3 - 2 * m_y1);
                    points[16] = new PointF(x + m_x2, y + m_x3);
                    break;
                case 3://180 degree
                case 2://mirroring in x axis
                    // Same walk with every y reflected: the head points down from y + height, and
                    // the side heads sit against the top edge with their tips y4 below it.
                    points[0] = new PointF(x + m_y2, y + height - m_x3);
                    points[1] = new PointF(x + width / 2, y + height);
                    points[2] = new PointF(x + width - m_y2, y + height - m_x3);
                    points[3] = new PointF(x + width - m_x2, y + height - m_x3);
                    points[4] = new PointF(x + width - m_x2, y + m_y3 + h13);
                    points[5] = new PointF(x + width - m_x3, y + m_y3 + h13);
                    points[6] = new PointF(x + width - m_x3, y + 2 * y4);
                    points[7] = new PointF(x + width, y + y4);
                    points[8] = new PointF(x + width - m_x3, y);
                    points[9] = new PointF(x + width - m_x3, y + m_y3);
                    points[10] = new PointF(x + m_x3, y + m_y3);
                    points[11] = new PointF(x + m_x3, y);
                    points[12] = new PointF(x, y + y4);
                    points[13] = new PointF(x + m_x3, y + 2 * y4);
                    points[14] = new PointF(x + m_x3, y + 2 * y4 - m_y3);
                    points[15] = new PointF(x + m_x2, y + 2 * y4 - m_y3);
                    points[16] = new PointF(x + m_x2, y + height - m_x3);
                    break;
            }

            // AddPolygon closes the figure from points[16] back to points[0].
            GraphicsPath path = new GraphicsPath();
            path.AddPolygon(points);

            return path;
        }
    }
}
