/*
 * Builds the 8-point outline of a right-pointing block arrow whose tail has a V-shaped notch.
 * GenerateRoundedGraph sets the head length dx and the shaft thickness dy from the adjust values,
 * using a fixed default for any that is missing. It then places the points for the LineDrawType;
 * cases 3 and 4 mirror the outline so it points left.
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
    internal class ShapeNotchedRightArrowShape2003 : BaseShape
    {
        internal ShapeNotchedRightArrowShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {

        }

        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float x = rectangle.X, y = rectangle.Y, width = rectangle.Width, height = rectangle.Height;
            float dx = 0, dy = 0;


            // Each stored value is subtracted from a constant before scaling, so a larger first
            // value gives a shorter head and a larger second value a thinner shaft. dy divides by
            // half of Proportion, so it changes at twice the rate of dx.
            if (_shape.Geometry.AdjustValues.Count == 2)
            {
                dx = width * (Convert.ToSingle(21600 - ((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion);
                dy = height * Convert.ToSingle(10800 - ((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / (Proportion / 2f);
            }
            else if (_shape.Geometry.AdjustValues.Count == 1)
            {
                // With one value, ID 327 marks it as the head setting; any other ID is taken as
                // the shaft setting.
                if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 327)
                {
                    dx = width * (Convert.ToSingle(21600 - ((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion);
                    dy = height * (5040f / (Proportion / 2f));
                }
                else
                {
                    dx = width * (5040f / Proportion);
                    dy = height * Convert.ToSingle(10800 - ((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / (Proportion / 2f);
                }
            }
            else
            {
                dx = width * (5040f / Proportion);
                dy = height * (5040f / (Proportion / 2f));
            }


            GraphicsPath path = new GraphicsPath();

            // Gap between the top edge and the shaft. Example: height 100 and dy 40 give 30.
            float y2 = (height - dy) / 2;

            // Notch depth. Since y2 + dy / 2 equals height / 2, this is dx * dy / height. Example:
            // dx 50, dy 40 and height 100 give 20. The notch edges then have the same slope as the
            // head edges.
            float x2 = dy / 2 / (y2 + dy / 2) * dx;

            PointF[] points = new PointF[8];
            // Cases 1 and 2 share a list because the outline is symmetric top to bottom. Cases 3
            // and 4 replace each x offset with its mirror from the other side, which also covers
            // the 180-degree turn.
            switch (_shape.LineDrawType)
            {
                case 1:
                case 2://mirroring in x axis
                    points[0] = new PointF(
                        x,
                        y + y2);

                    points[1] = new PointF(
                        x + width - dx,
                        y + y2);
                    points[2] = new PointF(
                        x + width - dx,
                        y);
                    points[3] = new PointF(
                        x + width,
                        y + height / 2);
                    points[4] = new PointF(
                        x + width - dx,
                        y + height);
                    points[5] = new PointF(
                        x + width - dx,
                        y + height - y2);
                    points[6] = new PointF(
                        x,
                        y + height - y2);
                    // Notch apex at mid-height; AddPolygon then closes back to points[0], forming
                    // the V.
                    points[7] = new PointF(
                        x + x2,
                        y + y2 + dy / 2);

                    break;
                case 3://180 degree
                case 4://mirroring in y axis
                    points[0] = new PointF(
                        x + width,
                        y + y2);
                    points[1] = new PointF(
                        x + dx,
                        y + y2);
                    points[2] = new PointF(
                        x + dx,
                        y);
                    points[3] = new PointF(
                        x,
                        y + height / 2);
                    points[4] = new PointF(
                        x + dx,
                        y + height);
                    points[5] = new PointF(
                        x + dx,
                        y + height - y2);
                    points[6] = new PointF(
                        x + width,
                        y + height - y2);
                    points[7] = new PointF(
                        x + width - x2,
                        y + y2 + dy / 2);

                    break;
            }


            path.AddPolygon(points);

            return path;
        }
    }
}
