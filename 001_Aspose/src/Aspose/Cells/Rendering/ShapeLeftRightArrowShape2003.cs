/*
 * Builds the outline of a double-headed horizontal arrow as a GraphicsPath. It reads the adjust
 * values and defaults for w3 and h3 exactly as ShapeLeftArrowShape2003 does. It then checks the
 * same two degenerate cases before laying out ten points shifted by the inherited _offsetX and
 * _offsetY. The heads are symmetric, with one tip at the middle of each side edge, and the ten
 * points are joined into one closed figure.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    internal class ShapeLeftRightArrowShape2003 : BaseShape
    {
        internal ShapeLeftRightArrowShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {
        }

        /// <summary>
        /// Only the rectangle's Width and Height are used; all positions start from the offset
        /// fields.
        /// </summary>
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            // w3 is the distance from the left edge to the right head's base, which puts the left
            // head's base at Width - w3; h3 is the shaft thickness.
            float h3 = 1;
            float w3 = 1;

            PointF[] tPoint = new PointF[10];
            GraphicsPath path = new GraphicsPath();

            // With two values, the first sets w3 and the second sets h3. A single value with ID
            // 0x147 sets w3, any other ID sets h3, and the missing dimension takes its default
            // fraction.
            switch (_shape.Geometry.AdjustValues.Count)
            {
                case 2:
                    // Example: Width 100 and a first-value fraction of 0.3 give w3 = 70, so the
                    // left head covers x 0 to 30, the shaft 30 to 70 and the right head 70 to 100.
                    w3 = rectangle.Width - Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion * rectangle.Width;
                    // The fraction is taken off both top and bottom: Height 50 and a fraction of
                    // 0.3 give h3 = 50 - 30 = 20, a shaft from y 15 to y 35.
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
                // With no adjust values, or more than two, both dimensions use the default
                // fractions.
                default:
                    h3 = rectangle.Height - 2 * (rectangle.Height * (5047f / Proportion));
                    w3 = rectangle.Width * (16136f / Proportion);
                    break;
            }

            // When the first fraction is 0 and h3 is not positive, three open segments meeting at
            // the middle of the right edge are added, and no figure is closed.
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
            // When both dimensions collapse, a triangle with its tip at the middle of the right
            // edge is drawn for every LineDrawType.
            if (h3 <= 0 && w3 <= 0)
            {
                tPoint[0] = new PointF(_offsetX, _offsetY);
                tPoint[1] = new PointF(rectangle.Width + _offsetX, rectangle.Height / 2 + _offsetY);
                tPoint[2] = new PointF(_offsetX, rectangle.Height + _offsetY);
                path.AddLine(tPoint[0], tPoint[1]);
                path.AddLine(tPoint[1], tPoint[2]);
                path.AddLine(tPoint[2], tPoint[0]);
                return path;
            }

            // All four listed output types produce identical points.
            switch (_shape.LineDrawType)
            {
                case ImageType.Pdf:
                    // Point 0 is the left tip and point 5 the right tip. Points 1 and 9 are the
                    // left head's outer corners at x = Width - w3, and points 4 and 6 are the
                    // right head's corners at x = w3. Points 2, 3, 7 and 8 bound the shaft.
                    tPoint[0] = new PointF(_offsetX, rectangle.Height / 2 + _offsetY);
                    tPoint[1] = new PointF(rectangle.Width - w3 + _offsetX, _offsetY);
                    tPoint[2] = new PointF(rectangle.Width - w3 + _offsetX, (rectangle.Height - h3) / 2 + _offsetY);
                    tPoint[3] = new PointF(w3 + _offsetX, (rectangle.Height - h3) / 2 + _offsetY);
                    tPoint[4] = new PointF(w3 + _offsetX, _offsetY);
                    tPoint[5] = new PointF(rectangle.Width + _offsetX, rectangle.Height / 2 + _offsetY);
                    tPoint[6] = new PointF(w3 + _offsetX, rectangle.Height + _offsetY);
                    tPoint[7] = new PointF(w3 + _offsetX, (rectangle.Height - h3) / 2 + h3 + _offsetY);
                    tPoint[8] = new PointF(rectangle.Width - w3 + _offsetX, (rectangle.Height - h3) / 2 + h3 + _offsetY);
                    tPoint[9] = new PointF(rectangle.Width - w3 + _offsetX, rectangle.Height + _offsetY);
                    break;
                case ImageType.Png:
                    tPoint[0] = new PointF(_offsetX, rectangle.Height / 2 + _offsetY);
                    tPoint[1] = new PointF(rectangle.Width - w3 + _offsetX, _offsetY);
                    tPoint[2] = new PointF(rectangle.Width - w3 + _offsetX, (rectangle.Height - h3) / 2 + _offsetY);
                    tPoint[3] = new PointF(w3 + _offsetX, (rectangle.Height - h3) / 2 + _offsetY);
                    tPoint[4] = new PointF(w3 + _offsetX, _offsetY);
                    tPoint[5] = new PointF(rectangle.Width + _offsetX, rectangle.Height / 2 + _offsetY);
                    tPoint[6] = new PointF(w3 + _offsetX, rectangle.Height + _offsetY);
                    tPoint[7] = new PointF(w3 + _offsetX, (rectangle.Height - h3) / 2 + h3 + _offsetY);
                    tPoint[8] = new PointF(rectangle.Width - w3 + _offsetX, (rectangle.Height - h3) / 2 + h3 + _offsetY);
                    tPoint[9] = new PointF(rectangle.Width - w3 + _offsetX, rectangle.Height + _offsetY);
                    break;
                case ImageType.Ppt:
                    tPoint[0] = new PointF(_offsetX, rectangle.Height / 2 + _offsetY);
                    tPoint[1] = new PointF(rectangle.Width - w3 + _offsetX, _offsetY);
                    tPoint[2] = new PointF(rectangle.Width - w3 + _offsetX, (rectangle.Height - h3) / 2 + _offsetY);
                    tPoint[3] = new PointF(w3 + _offsetX, (rectangle.Height - h3) / 2 + _offsetY);
                    tPoint[4] = new PointF(w3 + _offsetX, _offsetY);
                    tPoint[5] = new PointF(rectangle.Width + _offsetX, rectangle.Height / 2 + _offsetY);
                    tPoint[6] = new PointF(w3 + _offsetX, rectangle.Height + _offsetY);
                    tPoint[7] = new PointF(w3 + _offsetX, (rectangle.Height - h3) / 2 + h3 + _offsetY);
                    tPoint[8] = new PointF(rectangle.Width - w3 + _offsetX, (rectangle.Height - h3) / 2 + h3 + _offsetY);
                    tPoint[9] = new PointF(rectangle.Width - w3 + _offsetX, rectangle.Height + _offsetY);
                    break;
                case ImageType.SvgI:
                    tPoint[0] = new PointF(_offsetX, rectangle.Height / 2 + _offsetY);
                    tPoint[1] = new PointF(rectangle.Width - w3 + _offsetX, _offsetY);
                    tPoint[2] = new PointF(rectangle.Width - w3 + _offsetX, (rectangle.Height - h3) / 2 + _offsetY);
                    tPoint[3] = new PointF(w3 + _offsetX, (rectangle.Height - h3) / 2 + _offsetY);
                    tPoint[4] = new PointF(w3 + _offsetX, _offsetY);
                    tPoint[5] = new PointF(rectangle.Width + _offsetX, rectangle.Height / 2 + _offsetY);
                    tPoint[6] = new PointF(w3 + _offsetX, rectangle.Height + _offsetY);
                    tPoint[7] = new PointF(w3 + _offsetX, (rectangle.Height - h3) / 2 + h3 + _offsetY);
                    tPoint[8] = new PointF(rectangle.Width - w3 + _offsetX, (rectangle.Height - h3) / 2 + h3 + _offsetY);
                    tPoint[9] = new PointF(rectangle.Width - w3 + _offsetX, rectangle.Height + _offsetY);
                    break;
            }

            // Points are joined in array order, and CloseFigure links the last segment back to the
            // first, so any change to the points must keep that single walk around the outline.
            path.AddLine(tPoint[0], tPoint[1]);
            path.AddLine(tPoint[1], tPoint[2]);
            path.AddLine(tPoint[2], tPoint[3]);
            path.AddLine(tPoint[3], tPoint[4]);
            path.AddLine(tPoint[4], tPoint[5]);
            path.AddLine(tPoint[5], tPoint[6]);
            path.AddLine(tPoint[6], tPoint[7]);
            path.AddLine(tPoint[7], tPoint[8]);
            path.AddLine(tPoint[8], tPoint[9]);
            path.AddLine(tPoint[9], tPoint[0]);
            path.CloseFigure();

            return path;
        }
    }
}
