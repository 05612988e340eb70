/*
 * Builds the equals sign as an outline path of two horizontal bars and keeps the rectangle its
 * text is laid out in. GenerateRoundedGraph reads the bar thickness and the gap between the bars
 * from the first two adjust values, or uses defaults. As its last step it stores the span of both
 * bars in mTextRect, which TextRect returns. The static GetConnectionPoints repeats this layout
 * from a bare rectangle and Geometry.ShapeAdjustValues to place six attachment points.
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
    /// represents the math equal shape
    /// </summary>
    internal class ShapeMathEqualShape2007 : BaseShape
    {


        /// <summary>
        /// Starts as the whole shape box and is replaced at the end of GenerateRoundedGraph. The
        /// early-return branches leave it unchanged.
        /// </summary>
        RectangleF mTextRect = new RectangleF();

        /// <summary>
        ///  Construct
        /// </summary>
        internal ShapeMathEqualShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {
            this.mTextRect = new RectangleF(x, y, shape.OriginalRect.Width, shape.OriginalRect.Height);
        }


        /// <summary>
        /// Points are placed at _offsetX and _offsetY plus fractions of the rectangle's size;
        /// rectangle.X and rectangle.Y are not read. The bars run from 13.5% to 86.5% of the width.
        /// </summary>
        internal override System.Drawing.Drawing2D.GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            GraphicsPath graphics = new GraphicsPath();
            PointF[] ps = new PointF[8];
            float xMinus = 0f, yDivide = 0f;
            if (_shape.Geometry != null)
            {
                // Indexes 0 and 1 are both read, so adjust values count only when at least two
                // exist; xMinus is the bar thickness and yDivide the gap.
                if (_shape.Geometry.AdjustValues.Count > 1)
                {
                    xMinus = Math.Min(rectangle.Width, rectangle.Height) * Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion;
                    yDivide = Math.Min(rectangle.Width, rectangle.Height) * Convert.ToSingle(_shape.Geometry.AdjustValues[1]) / Proportion;
                }
                else
                {
                    xMinus = Math.Min(rectangle.Width, rectangle.Height) * (24562f / Proportion);
                    yDivide = Math.Min(rectangle.Width, rectangle.Height) * (11760f / Proportion);
                }
            }
            else
            {
                xMinus = Math.Min(rectangle.Width, rectangle.Height) * (24562f / Proportion);
                yDivide = Math.Min(rectangle.Width, rectangle.Height) * (11760f / Proportion);
            }
            // Zero or negative thickness with a nonzero gap gives two open lines the gap apart,
            // centered vertically; StartFigure keeps them from being joined. This branch returns
            // before mTextRect is set.
            if (xMinus <= 0 && yDivide != 0)
            {
                ps[0] = new PointF(0.135f * rectangle.Width + _offsetX, (rectangle.Height - yDivide) / 2f + _offsetY);
                ps[1] = new PointF(0.865f * rectangle.Width + _offsetX, (rectangle.Height - yDivide) / 2f + _offsetY);
                ps[2] = new PointF(0.135f * rectangle.Width + _offsetX, (rectangle.Height - yDivide) / 2f + yDivide + _offsetY);
                ps[3] = new PointF(0.865f * rectangle.Width + _offsetX, (rectangle.Height - yDivide) / 2f + yDivide + _offsetY);
                graphics.AddLine(ps[0], ps[1]);
                graphics.StartFigure();
                graphics.AddLine(ps[2], ps[3]);
                graphics.StartFigure();
                return graphics;
            }
            else if (xMinus == 0 && yDivide == 0)
            {
                // No thickness and no gap gives one line drawn out and back, then closed. A
                // negative thickness with a zero gap matches neither earlier test and goes to the
                // final branch.
                ps[0] = new PointF(0.135f * rectangle.Width + _offsetX, rectangle.Height / 2f + _offsetY);
                ps[1] = new PointF(0.865f * rectangle.Width + _offsetX, rectangle.Height / 2f + _offsetY);
                graphics.AddLine(ps[0], ps[1]);
                graphics.AddLine(ps[1], ps[0]);
                graphics.CloseFigure();
                return graphics;
            }
            else
            {
                // Two closed rectangles, each xMinus thick and yDivide apart, are centered as a
                // group. Height 100, thickness 20 and gap 10 put the top at (100 - 40 - 10) / 2 =
                // 25, so the bars span 25 to 45 and 55 to 75.
                ps[0] = new PointF(0.135f * rectangle.Width + _offsetX, (rectangle.Height - 2 * xMinus - yDivide) / 2f + _offsetY);
                ps[1] = new PointF(0.865f * rectangle.Width + _offsetX, (rectangle.Height - 2 * xMinus - yDivide) / 2f + _offsetY);
                ps[2] = new PointF(0.865f * rectangle.Width + _offsetX, (rectangle.Height - 2 * xMinus - yDivide) / 2f + xMinus + _offsetY);
                ps[3] = new PointF(0.135f * rectangle.Width + _offsetX, (rectangle.Height - 2 * xMinus - yDivide) / 2f + xMinus + _offsetY);

                ps[4] = new PointF(0.135f * rectangle.Width + _offsetX, (rectangle.Height - 2 * xMinus - yDivide) / 2f + xMinus + yDivide + _offsetY);
                ps[5] = new PointF(0.865f * rectangle.Width + _offsetX, (rectangle.Height - 2 * xMinus - yDivide) / 2f + xMinus + yDivide + _offsetY);
                ps[6] = new PointF(0.865f * rectangle.Width + _offsetX, (rectangle.Height - 2 * xMinus - yDivide) / 2f + xMinus + yDivide + xMinus + _offsetY);
                ps[7] = new PointF(0.135f * rectangle.Width + _offsetX, (rectangle.Height - 2 * xMinus - yDivide) / 2f + xMinus + yDivide + xMinus + _offsetY);

                graphics.AddLine(ps[0], ps[1]);
                graphics.AddLine(ps[1], ps[2]);
                graphics.AddLine(ps[2], ps[3]);
                graphics.AddLine(ps[3], ps[0]);
                graphics.CloseFigure();
                graphics.AddLine(ps[4], ps[5]);
                graphics.AddLine(ps[5], ps[6]);
                graphics.AddLine(ps[6], ps[7]);
                graphics.AddLine(ps[7], ps[4]);
                graphics.CloseFigure();
            }
            // The text box runs from the top-left of the upper bar to the bottom of the lower bar,
            // covering both bars and the gap.
            mTextRect = new RectangleF(ps[0].X, ps[0].Y, ps[1].X - ps[0].X, ps[7].Y - ps[0].Y);
            return graphics;
        }

        /// <summary>
        /// Ignores its argument and returns the box left by the constructor or by the last
        /// GenerateRoundedGraph.
        /// </summary>
        internal override RectangleF TextRect(RectangleF rectText)
        {
            return mTextRect;
        }




        /// <summary>
        /// The order is the right end of the upper bar at its mid-thickness, the right end of the
        /// lower bar, the bottom edge center, the left end of the lower bar, the left end of the
        /// upper bar, then the top edge center.
        /// </summary>
        internal static PointF[] GetConnectionPoints(RectangleF r, Geometry geometry)
        {
            float x1 = r.X;
            float y1 = r.Y;
            float x2 = r.X + r.Width;
            float y2 = r.Y + r.Height;
            float x = x1 + r.Width / 2;
            float y = y1 + r.Height / 2;
            float width = r.Width;
            float height = r.Height;
            float min = Math.Min(width, height);
            float marginTopAndBottom = min * 24562 / 100000f;
            float minus = min * 11760f / 100000f;

            if (geometry != null)
            {
                if (geometry.ShapeAdjustValues.Count > 1)
                {
                    // These values multiply min directly, with no division by 100000 as in the
                    // defaults.
                    marginTopAndBottom = min * (float)geometry.ShapeAdjustValues[0].Value;
                    minus = min * (float)geometry.ShapeAdjustValues[1].Value;
                }
            }
            float tempMarginLeftRightAndInner = width * 0.135f;
            float tempmarginTopAndBottom = marginTopAndBottom;
            // space is the margin above the upper bar and below the lower one. For r = (0, 0, 200,
            // 100) with defaults, thickness 24.562 and gap 11.76 give space 19.558, so result[0]
            // is (173, 31.839) and result[2] is (100, 80.442).
            float space = (height - tempmarginTopAndBottom * 2 - minus) / 2;
            PointF[] result = new PointF[6];
            result[0] = new PointF(x2 - tempMarginLeftRightAndInner, y1 + space + tempmarginTopAndBottom / 2);
            result[1] = new PointF(result[0].X, y2 - space - tempmarginTopAndBottom / 2);
            result[2] = new PointF(x, y2 - space);
            result[3] = new PointF(x1 + tempMarginLeftRightAndInner, result[1].Y);
            result[4] = new PointF(result[3].X, result[0].Y);
            result[5] = new PointF(x, y1 + space);
            return result;
        }



    }
}
