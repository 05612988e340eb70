/*
 * Builds the plus sign as one twelve-point outline of a horizontal and a vertical arm crossing at
 * the center, and uses the horizontal arm as the text box. GenerateRoundedGraph reads the arm
 * thickness from the first adjust value, or uses a default, and sets mTextRect for the DrawText
 * override. The static GetConnectionPoints returns the four arm tips from a bare rectangle.
 */
using System;
using Aspose.Cells;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;
using System.Drawing;
using System.Drawing.Imaging;


namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// represents the math plus shape
    /// </summary>
    internal class ShapeMathPlusShape2007 : BaseShape
    {


        /// <summary>
        /// This text box holds the whole shape box until GenerateRoundedGraph builds a thick
        /// outline.
        /// </summary>
        RectangleF mTextRect = new RectangleF();

        /// <summary>
        ///  Construct
        /// </summary>
        internal ShapeMathPlusShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {
            this.mTextRect = new RectangleF(x, y, shape.OriginalRect.Width, shape.OriginalRect.Height);
        }


        /// <summary>
        /// Coordinates are _offsetX and _offsetY plus fractions of the rectangle's size;
        /// rectangle.X and rectangle.Y are not read.
        /// </summary>
        internal override System.Drawing.Drawing2D.GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            GraphicsPath graphics = new GraphicsPath();
            PointF[] ps = new PointF[12];
            float plus = 0f;
            if (_shape.Geometry != null)
            {
                if (_shape.Geometry.AdjustValues.Count > 0)
                {
                    // Both arms share this thickness, a share of the shorter side divided by the
                    // base Proportion.
                    plus = Math.Min(rectangle.Width, rectangle.Height) * Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion;
                }
                else
                {
                    plus = Math.Min(rectangle.Width, rectangle.Height) * (24153f / Proportion);
                }
            }
            else
            {
                plus = Math.Min(rectangle.Width, rectangle.Height) * (24153f / Proportion);
            }
            // Zero or negative thickness draws two open lines from 13.5% to 86.5% along each axis
            // and returns early, leaving mTextRect as it was.
            if (plus <= 0)
            {
                ps[0] = new PointF(0.135f * rectangle.Width + _offsetX, rectangle.Height / 2 + _offsetY);
                ps[1] = new PointF(rectangle.Width / 2 + _offsetX, 0.135f * rectangle.Height + _offsetY);
                ps[2] = new PointF(0.865f * rectangle.Width + _offsetX, rectangle.Height / 2 + _offsetY);
                ps[3] = new PointF(rectangle.Width / 2 + _offsetX, 0.865f * rectangle.Height + _offsetY);

                graphics.AddLine(ps[0], ps[2]);
                graphics.StartFigure();
                graphics.AddLine(ps[1], ps[3]);
                graphics.StartFigure();
                return graphics;
            }
            else
            {
                // Points go clockwise from the top-left of the left arm, turning at each inner
                // corner. The horizontal arm spans 13.5% to 86.5% of the width and the vertical
                // arm 13.5% to 86.5% of the height. A 200 by 100 box with thickness 24 gives a
                // horizontal arm at x 27 to 173, y 38 to 62, and a vertical arm at x 88 to 112, y
                // 13.5 to 86.5.
                ps[0] = new PointF(0.135f * rectangle.Width + _offsetX, (rectangle.Height - plus) / 2 + _offsetY);
                ps[1] = new PointF((rectangle.Width - plus) / 2 + _offsetX, (rectangle.Height - plus) / 2 + _offsetY);
                ps[2] = new PointF((rectangle.Width - plus) / 2 + _offsetX, 0.135f * rectangle.Height + _offsetY);
                ps[3] = new PointF((rectangle.Width - plus) / 2 + plus + _offsetX, 0.135f * rectangle.Height + _offsetY);
                ps[4] = new PointF((rectangle.Width - plus) / 2 + plus + _offsetX, (rectangle.Height - plus) / 2 + _offsetY);
                ps[5] = new PointF(0.865f * rectangle.Width + _offsetX, (rectangle.Height - plus) / 2 + _offsetY);

                ps[6] = new PointF(0.865f * rectangle.Width + _offsetX, (rectangle.Height - plus) / 2 + plus + _offsetY);
                ps[7] = new PointF((rectangle.Width - plus) / 2 + plus + _offsetX, (rectangle.Height - plus) / 2 + plus + _offsetY);
                ps[8] = new PointF((rectangle.Width - plus) / 2 + plus + _offsetX, 0.865f * rectangle.Height + _offsetY);
                ps[9] = new PointF((rectangle.Width - plus) / 2 + _offsetX, 0.865f * rectangle.Height + _offsetY);
                ps[10] = new PointF((rectangle.Width - plus) / 2 + _offsetX, (rectangle.Height - plus) / 2 + plus + _offsetY);
                ps[11] = new PointF(0.135f * rectangle.Width + _offsetX, (rectangle.Height - plus) / 2 + plus + _offsetY);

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
                // ps[0] and ps[6] are opposite corners of the horizontal arm, so the text box is
                // that arm: (27, 38, 146, 24) in the example, plus the offsets.
                mTextRect = new RectangleF(ps[0].X, ps[0].Y, ps[6].X - ps[0].X, ps[6].Y - ps[0].Y);
                return graphics;
            }
        }


        /// <summary>
        /// Ignores thickness and returns the arm tips in the order right, bottom, left, top; r =
        /// (0, 0, 200, 100) gives (173, 50), (100, 86.5), (27, 50) and (100, 13.5).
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
            float marginleftRight = width * 0.135f;
            float marginTopBottom = height * 0.135f;
            PointF[] result = new PointF[4];
            result[0] = new PointF(x2 - marginleftRight, y);
            result[1] = new PointF(x, y2 - marginTopBottom);
            result[2] = new PointF(x1 + marginleftRight, y);
            result[3] = new PointF(x, y1 + marginTopBottom);
            return result;
        }
        internal override void DrawText()
        {
            base.DrawText(this.mTextRect);
        }
    }
}
