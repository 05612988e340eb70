/*
 * Builds the outline of a single-headed arrow as a GraphicsPath for rendering code that calls
 * GenerateRoundedGraph on a BaseShape. The shaft length and shaft thickness come from the shape's
 * adjust values scaled by Proportion, or from fixed default fractions when a value is absent. Two
 * degenerate cases return early with open line segments or a triangle. Otherwise seven corner
 * points are chosen per LineDrawType and joined into one closed figure. Every point is shifted by
 * the inherited _offsetX and _offsetY fields rather than by rectangle.X and rectangle.Y.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    internal class ShapeLeftArrowShape2003 : BaseShape
    {
        internal ShapeLeftArrowShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {
        }

        /// <summary>
        /// Only the rectangle's Width and Height are read; its X and Y play no part in any point.
        /// </summary>
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            // w3 ends up as a horizontal extent tied to the shaft and h3 as the shaft's thickness;
            // every switch branch overwrites the initial 1.
            float h3 = 1;
            float w3 = 1;

            PointF[] tPoint = new PointF[7];
            GraphicsPath path = new GraphicsPath();

            // Adjust values are matched by count. With two, the first sets w3 and the second sets
            // h3. With one, ID 0x147 marks it as the w3 value, and any other ID makes it the h3
            // value.
            switch (_shape.Geometry.AdjustValues.Count)
            {
                case 2:
                    // w3 is the width left after the first value's fraction: Width 100 and Value /
                    // Proportion of 0.25 give w3 = 75.
                    w3 = rectangle.Width - Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion * rectangle.Width;
                    // The second value's fraction is taken off both top and bottom: Height 40 and
                    // a fraction of 0.25 give h3 = 40 - 20 = 20, so the shaft runs from y 10 to y
                    // 30.
                    h3 = rectangle.Height - 2 * (Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion * rectangle.Height);
                    break;
                case 1:
                    if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 0x147)
                    {
                        w3 = rectangle.Width - Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion * rectangle.Width;
                        h3 = rectangle.Height - 2 * (rectangle.Height * (5047f / Proportion));
                    }
                    else
                    {
                        w3 = rectangle.Width * (16136f / Proportion);
                        h3 = rectangle.Height - 2 * (Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion * rectangle.Height);
                    }
                    break;
                // With no adjust values, or more than two, both dimensions use the fixed default
                // fractions.
                default:
                    h3 = rectangle.Height - 2 * (rectangle.Height * (5047f / Proportion));
                    w3 = rectangle.Width * (16136f / Proportion);
                    break;
            }

            // This is reached when the first value's fraction is 0 and the thickness fraction is
            // at least one half. Three separate segments meeting at the middle of the right edge
            // are added, and the figure is not closed.
            if (h3 <= 0 && w3 == rectangle.Width)
            {
                tPoint[0] = new PointF(_offsetX, rectangle.Height / 2 + _offsetY);
                tPoint[1] = new PointF(rectangle.Width + _offsetX, _offsetY);
                tPoint[2] = new PointF(rectangle.Width + _offsetX, rectangle.Height / 2 + _offsetY);
                tPoint[3] = new PointF(rectangle.Width + _offsetX, rectangle.Height + _offsetY);
                path.AddLine(tPoint[0], tPoint[2]);
                path.AddLine(tPoint[1], tPoint[2]);
                path.AddLine(tPoint[2], tPoint[3]);
                return path;
            }
            // A w3 value of Proportion or more makes w3 zero or negative. The outline then
            // collapses to a triangle that points the way the head does.
            if (h3 <= 0 && w3 <= 0)
            {
                // Png and SvgI put the triangle's tip at the middle of the left edge; every other
                // LineDrawType puts it at the middle of the right edge.
                if (_shape.LineDrawType == ImageType.Png || _shape.LineDrawType == ImageType.SvgI)
                {
                    tPoint[0] = new PointF(rectangle.Width + _offsetX, _offsetY);
                    tPoint[1] = new PointF(_offsetX, rectangle.Height / 2 + _offsetY);
                    tPoint[2] = new PointF(rectangle.Width + _offsetX, rectangle.Height + _offsetY);
                }
                else
                {
                    tPoint[0] = new PointF(_offsetX, _offsetY);
                    tPoint[1] = new PointF(rectangle.Width + _offsetX, rectangle.Height / 2 + _offsetY);
                    tPoint[2] = new PointF(_offsetX, rectangle.Height + _offsetY);
                }
                path.AddLine(tPoint[0], tPoint[1]);
                path.AddLine(tPoint[1], tPoint[2]);
                path.AddLine(tPoint[2], tPoint[0]);
                return path;
            }

            // Ppt and Pdf share one point set and Png and SvgI share another; the two pairs lay
            // out the tip, the head's base and the shaft differently.
            switch (_shape.LineDrawType)
            {
                // Here the shaft spans x 0 to w3 and the head runs from w3 to a tip at the middle
                // of the right edge.
                case ImageType.Ppt:
                    tPoint[0] = new PointF(_offsetX, (rectangle.Height - h3) / 2 + _offsetY);
                    tPoint[1] = new PointF(w3 + _offsetX, (rectangle.Height - h3) / 2 + _offsetY);
                    tPoint[2] = new PointF(w3 + _offsetX, _offsetY);
                    tPoint[3] = new PointF(rectangle.Width + _offsetX, rectangle.Height / 2 + _offsetY);
                    tPoint[4] = new PointF(w3 + _offsetX, rectangle.Height + _offsetY);
                    tPoint[5] = new PointF(w3 + _offsetX, rectangle.Height - (rectangle.Height - h3) / 2 + _offsetY);
                    tPoint[6] = new PointF(_offsetX, rectangle.Height - (rectangle.Height - h3) / 2 + _offsetY);
                    break;
                case ImageType.Pdf:
                    tPoint[0] = new PointF(_offsetX, (rectangle.Height - h3) / 2 + _offsetY);
                    tPoint[1] = new PointF(w3 + _offsetX, (rectangle.Height - h3) / 2 + _offsetY);
                    tPoint[2] = new PointF(w3 + _offsetX, _offsetY);
                    tPoint[3] = new PointF(rectangle.Width + _offsetX, rectangle.Height / 2 + _offsetY);
                    tPoint[4] = new PointF(w3 + _offsetX, rectangle.Height + _offsetY);
                    tPoint[5] = new PointF(w3 + _offsetX, rectangle.Height - (rectangle.Height - h3) / 2 + _offsetY);
                    tPoint[6] = new PointF(_offsetX, rectangle.Height - (rectangle.Height - h3) / 2 + _offsetY);
                    break;
                // Here the tip sits at the middle of the left edge and the head's base is at Width
                // - w3. The shaft fills the remaining w3 up to the right edge, between y (Height -
                // h3) / 2 and that plus h3.
                case ImageType.Png:
                    tPoint[0] = new PointF(_offsetX, rectangle.Height / 2 + _offsetY);
                    tPoint[1] = new PointF(rectangle.Width - w3 + _offsetX, _offsetY);
                    tPoint[2] = new PointF(rectangle.Width - w3 + _offsetX, (rectangle.Height - h3) / 2 + _offsetY);
                    tPoint[3] = new PointF(rectangle.Width + _offsetX, (rectangle.Height - h3) / 2 + _offsetY);
                    tPoint[4] = new PointF(rectangle.Width + _offsetX, (rectangle.Height - h3) / 2 + h3 + _offsetY);
                    tPoint[5] = new PointF(rectangle.Width - w3 + _offsetX, rectangle.Height - (rectangle.Height - h3) / 2 + _offsetY);
                    tPoint[6] = new PointF(rectangle.Width - w3 + _offsetX, rectangle.Height + _offsetY);
                    break;
                case ImageType.SvgI:
                    tPoint[0] = new PointF(_offsetX, rectangle.Height / 2 + _offsetY);
                    tPoint[1] = new PointF(rectangle.Width - w3 + _offsetX, _offsetY);
                    tPoint[2] = new PointF(rectangle.Width - w3 + _offsetX, (rectangle.Height - h3) / 2 + _offsetY);
                    tPoint[3] = new PointF(rectangle.Width + _offsetX, (rectangle.Height - h3) / 2 + _offsetY);
                    tPoint[4] = new PointF(rectangle.Width + _offsetX, (rectangle.Height - h3) / 2 + h3 + _offsetY);
                    tPoint[5] = new PointF(rectangle.Width - w3 + _offsetX, rectangle.Height - (rectangle.Height - h3) / 2 + _offsetY);
                    tPoint[6] = new PointF(rectangle.Width - w3 + _offsetX, rectangle.Height + _offsetY);
                    break;
            }

            // The seven points are joined in array order, and CloseFigure links the last segment
            // back to the start, so the point order above must trace the outline without crossing
            // itself.
            path.AddLine(tPoint[0], tPoint[1]);
            path.AddLine(tPoint[1], tPoint[2]);
            path.AddLine(tPoint[2], tPoint[3]);
            path.AddLine(tPoint[3], tPoint[4]);
            path.AddLine(tPoint[4], tPoint[5]);
            path.AddLine(tPoint[5], tPoint[6]);
            path.AddLine(tPoint[6], tPoint[0]);
            path.CloseFigure();

            return path;
        }
    }
}
