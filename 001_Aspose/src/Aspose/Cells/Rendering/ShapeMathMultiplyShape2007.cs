/*
 * Builds the multiply sign as a single twelve-point outline of two crossing arms laid along the
 * diagonals of the shape box, and stores the outline's extent as the text box.
 * GenerateRoundedGraph takes the arm direction from the box's aspect ratio and the arm thickness
 * from the first adjust value. It then sets mTextRect for the DrawText override. The static
 * GetConnectionPoints ignores thickness and returns the quarter points of the rectangle.
 */
using System;
using Aspose.Cells.Rendering;
using Aspose.Cells;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;
using System.Drawing;
using System.Drawing.Imaging;


namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// represents the math multiply shape
    /// </summary>
    internal class ShapeMathMultiplyShape2007 : BaseShape
    {


        /// <summary>
        /// This text box holds the whole shape box until GenerateRoundedGraph builds a thick
        /// outline.
        /// </summary>
        RectangleF mTextRect = new RectangleF();

        /// <summary>
        ///  Construct
        /// </summary>
        internal ShapeMathMultiplyShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {
            this.mTextRect = new RectangleF(x, y, shape.OriginalRect.Width, shape.OriginalRect.Height);
        }


        internal override System.Drawing.Drawing2D.GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            GraphicsPath graphics = new GraphicsPath();
            // The angle of the box's diagonal from the horizontal, in radians; it is 45 degrees
            // for a square.
            float rotationAngle = Convert.ToSingle(ShapeMath.ToRadians(ShapeMath.ToDegrees(Math.Atan(rectangle.Height / rectangle.Width))));
            PointF[] ps = new PointF[12];
            float minus = 0f;
            if (_shape.Geometry != null)
            {
                if (_shape.Geometry.AdjustValues.Count > 0)
                {
                    minus = Math.Min(rectangle.Width, rectangle.Height) * Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion;
                }
                else
                {
                    minus = Math.Min(rectangle.Width, rectangle.Height) * (24153f / Proportion);
                }
            }
            else
            {
                minus = Math.Min(rectangle.Width, rectangle.Height) * (24153f / Proportion);
            }
            // Zero or negative thickness gives two open diagonal lines between the corners of the
            // box inset by 24% on each side, then returns without touching mTextRect.
            if (minus <= 0)
            {
                ps[0] = new PointF(0.24f * rectangle.Width + _offsetX, 0.24f * rectangle.Height + _offsetY);
                ps[1] = new PointF(rectangle.Width * 0.76f + _offsetX, rectangle.Height * 0.24f + _offsetY);
                ps[2] = new PointF(0.76f * rectangle.Width + _offsetX, rectangle.Height * 0.76f + _offsetY);
                ps[3] = new PointF(0.24f * rectangle.Width + _offsetX, rectangle.Height * 0.76f + _offsetY);
                graphics.AddLine(ps[0], ps[2]);
                graphics.StartFigure();
                graphics.AddLine(ps[1], ps[3]);
                graphics.StartFigure();
                return graphics;
            }
            else
            {
                float hypotenuse1, opposite1, hypotenuse;
                hypotenuse = 0;
                opposite1 = 0;
                hypotenuse1 = 0;
                // Half the thickness is split into offsets perpendicular to the diagonal:
                // opposite1 horizontally and hypotenuse vertically. height and width are how far
                // the arm edges cross the center lines, which is the notch depth. For a 100 by 100
                // box with thickness 20: half is 10, both offsets are 7.07 and both depths are
                // 14.14.
                hypotenuse1 = minus / 2f;
                opposite1 = Convert.ToSingle(hypotenuse1 * Math.Sin(rotationAngle));
                hypotenuse = Convert.ToSingle(hypotenuse1 * Math.Cos(rotationAngle));

                float marginLeftAndTop = rectangle.Width * 0.24f;
                float marginBottom = rectangle.Height * 0.24f;
                float height = hypotenuse1 / Convert.ToSingle(Math.Cos(rotationAngle));
                float width = hypotenuse1 / Convert.ToSingle(Math.Sin(rotationAngle));
                // Points run clockwise. Each arm end gets two corners around its 24% inset point,
                // with a notch on a center line between neighbouring arms. In the 100 box, ps[0]
                // is (31.07, 16.93), ps[1] is (50, 35.86) and ps[11] is (16.93, 31.07).
                ps[0] = new PointF(_offsetX + opposite1 + marginLeftAndTop, _offsetY + marginBottom - hypotenuse);
                ps[1] = new PointF(_offsetX + rectangle.Width / 2, _offsetY + rectangle.Height / 2 - height);
                ps[2] = new PointF(_offsetX + rectangle.Width - marginLeftAndTop - opposite1, _offsetY + marginBottom - hypotenuse);
                ps[3] = new PointF(_offsetX + rectangle.Width - marginLeftAndTop + opposite1, _offsetY + marginBottom + hypotenuse);

                ps[4] = new PointF(_offsetX + rectangle.Width / 2 + width, _offsetY + rectangle.Height / 2);
                ps[5] = new PointF(_offsetX + rectangle.Width - marginLeftAndTop + opposite1, _offsetY + rectangle.Height - (marginBottom + hypotenuse));
                ps[6] = new PointF(_offsetX + rectangle.Width - marginLeftAndTop - opposite1, _offsetY + rectangle.Height - (marginBottom - hypotenuse));
                ps[7] = new PointF(_offsetX + rectangle.Width / 2, _offsetY + rectangle.Height / 2 + height);
                ps[8] = new PointF(_offsetX + marginLeftAndTop + opposite1, _offsetY + rectangle.Height - (marginBottom - hypotenuse));
                ps[9] = new PointF(_offsetX + marginLeftAndTop - opposite1, _offsetY + rectangle.Height - (marginBottom + hypotenuse));
                ps[10] = new PointF(_offsetX + rectangle.Width / 2 - width, _offsetY + rectangle.Height / 2);
                ps[11] = new PointF(_offsetX + marginLeftAndTop - opposite1, _offsetY + marginBottom + hypotenuse);

                graphics.AddLine(ps[0], ps[1]);
                graphics.AddLine(ps[1], ps[2]);
                graphics.AddLine(ps[2], ps[3]);
                graphics.AddLine(ps[3], ps[4]);

                graphics.AddLine(ps[4], ps[5]);
                graphics.AddLine(ps[5], ps[6]);
                graphics.AddLine(ps[6], ps[7]);
                graphics.AddLine(ps[7], ps[8]);

                graphics.AddLine(ps[8], ps[9]);
                graphics.AddLine(ps[9], ps[10]);
                graphics.AddLine(ps[10], ps[11]);
                graphics.AddLine(ps[11], ps[0]);
                graphics.CloseFigure();
                // The text box is the bounds of the arm-end corners, from the leftmost and topmost
                // to the rightmost and bottommost; in the 100 box it is 16.93 to 83.07 on both
                // axes.
                this.mTextRect = new RectangleF(ps[11].X, ps[0].Y, ps[3].X - ps[11].X, ps[8].Y - ps[0].Y);
                return graphics;
            }
        }

        internal override void DrawText()
        {
            base.DrawText(this.mTextRect);
        }

        /// <summary>
        /// Returns the points a quarter of the way in from each corner, clockwise from top-left: r
        /// = (0, 0, 200, 100) gives (50, 25), (150, 25), (150, 75) and (50, 75).
        /// </summary>
        internal static PointF[] GetConnectionPoints(RectangleF r)
        {
            float x1 = r.X;
            float y1 = r.Y;
            float x2 = r.X + r.Width;
            float y2 = r.Y + r.Height;
            float x = x1 + r.Width / 2;
            float y = y1 + r.Height / 2;
            float width = r.Width;
            float height = r.Height;
            PointF[] result = new PointF[4];
            result[0] = new PointF(x1 + width / 4, y1 + height / 4);
            result[1] = new PointF(x2 - width / 4, result[0].Y);
            result[2] = new PointF(result[1].X, y2 - height / 4);
            result[3] = new PointF(result[0].X, result[2].Y);
            return result;
        }
    }
}
