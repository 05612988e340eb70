/*
 * Builds the 12-point outline of an arrow with one head pointing left and one pointing up, joined
 * by an L-shaped shaft. The constructor handles orientation by changing the graphics transform,
 * flipping or turning about the shape's size. Because of that, GenerateRoundedGraph always lays
 * out the default orientation. Each adjust value, or its fixed default when missing, scales both
 * width and height.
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
    //Compatible with Excel 2003
    internal class ShapeLeftUpArrowShape2003 : BaseShape
    {
        internal ShapeLeftUpArrowShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {
            // Each non-default case goes back to the root transform first and then multiplies in
            // its matrix, so the flip acts on the root transform alone.
            switch (_shape.LineDrawType)
            {
                case 1://default
                    break;
                case 2://mirroring in x axis
                    // Maps (x, y) to (x, Height - y): a top-to-bottom flip, so the up head points
                    // down. Example: with Height 50, y 10 goes to 40.
                    Matrix mx2 = new Matrix(1f, 0f, 0f, -1f, 0f, _shape.Height);
                    _graphics.RestoreRootTransorm();
                    _graphics.MultiplyTransform(mx2);
                    break;
                case 3://180 degree
                    // Maps (x, y) to (Width - x, Height - y), turning the outline half round.
                    Matrix my3 = new Matrix(-1f, 0f, 0f, -1f, _shape.Width, _shape.Height);
                    _graphics.RestoreRootTransorm();
                    _graphics.MultiplyTransform(my3);
                    break;
                case 4://mirroring in y axis
                    // Maps (x, y) to (Width - x, y), so the left head points right.
                    Matrix my2 = new Matrix(-1f, 0f, 0f, 1f, _shape.Width, 0f);
                    _graphics.RestoreRootTransorm();
                    _graphics.MultiplyTransform(my2);
                    break;
            }

        }

        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float x = rectangle.X, y = rectangle.Y, width = rectangle.Width, height = rectangle.Height;
            float arrowWidth = 0, x4 = 0, x3 = 0, y4 = 0, y2 = 0, y1 = 0, vx = 0, vy = 0;
            // Only the count of adjust values is checked, never their IDs. Three values feed
            // arrowWidth, x3 and x4 in order. Two values feed x3 and x4, with arrowWidth at its
            // default. One value feeds arrowWidth alone. Each value is applied twice: to width for
            // the x measure and to height for the matching y measure.
            if (_shape.Geometry.AdjustValues.Count == 3)
            {
                arrowWidth = width * (Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion);
                x3 = width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                x4 = width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[2]).Value) / Proportion;

                y2 = height * (Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion);
                y1 = height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                y4 = height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[2]).Value) / Proportion;
                vx = -width - arrowWidth + 2 * x3;
                vy = -height - y2 + 2 * y1;
            }
            else if (_shape.Geometry.AdjustValues.Count == 2)
            {
                arrowWidth = width * (9146) / Proportion;
                x3 = width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion;
                x4 = width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;

                y2 = height * (Convert.ToSingle(9146) / Proportion);
                y1 = height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion;
                y4 = height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion;
                vx = -width - arrowWidth + 2 * x3;
                vy = -height - y2 + 2 * y1;
            }
            else if (_shape.Geometry.AdjustValues.Count == 1)
            {
                arrowWidth = width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion;
                x3 = width * (18486) / Proportion;
                x4 = width * (6314) / Proportion;

                y2 = height * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion;
                y1 = height * (18486) / Proportion;
                y4 = height * (6314) / Proportion;
                vx = -width - arrowWidth + 2 * x3;
                vy = -height - y2 + 2 * y1;
            }
            else
            {
                arrowWidth = width * (9146) / Proportion;
                x3 = width * (18486) / Proportion;
                x4 = width * (6314) / Proportion;

                y2 = height * (9146) / Proportion;
                y1 = height * (18486) / Proportion;
                y4 = height * (6314) / Proportion;
                vx = -width - arrowWidth + 2 * x3;
                vy = -height - y2 + 2 * y1;
            }


            GraphicsPath path = new GraphicsPath();

            // Every point below is relative to the rectangle's top-left corner.
            float m_x2 = x3 - arrowWidth / 2;
            PointF[] points = new PointF[12];

            // The walk starts at the left tip and goes to the head's top corner (1), along the
            // shaft's inner edge (2-4), round the top head (5-7), down and back along the outer
            // edge (8-10), and ends at the head's bottom corner (11). Example: a 100 by 100 box
            // with arrowWidth and y2 40, x3 and y1 80, x4 and y4 30 gives a left tip at (0, 70),
            // an up tip at (70, 0), and a left head spanning y 40 to 100.
            points[0] = new PointF(
                    x,
                    y + (height - y2) / 2 + y2);
            points[1] = new PointF(
                    x + x4,
                    y + y2);
            points[2] = new PointF(
                    x + x4,
                    y + (height - y1) + y2);
            points[3] = new PointF(
                    x + arrowWidth + (width - x3),
                    y + (height - y1) + y2);
            points[4] = new PointF(
                    x + arrowWidth + (width - x3),
                    y + y4);
            points[5] = new PointF(
                    x + arrowWidth,
                    y + y4);
            points[6] = new PointF(
                    x + arrowWidth + (width - arrowWidth) / 2,
                    y);
            points[7] = new PointF(
                    x + width,
                    y + y4);
            points[8] = new PointF(
                    x + x3,
                    y + y4);
            points[9] = new PointF(
                    x + x3,
                    y + y1);
            points[10] = new PointF(
                    x + x4,
                    y + y1);
            points[11] = new PointF(
                    x + x4,
                    y + height);

            // AddPolygon closes the figure from points[11] back to the left tip.
            path.AddPolygon(points);
            return path;
        }
    }
}
