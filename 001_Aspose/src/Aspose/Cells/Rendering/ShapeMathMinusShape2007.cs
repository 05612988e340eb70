/*
 * Builds the minus sign as a single horizontal bar outline and keeps that bar as its text box.
 * GenerateRoundedGraph sets mTextRect, which the DrawText override passes to the base. The static
 * GetConnectionPoints rebuilds the bar's edges from a bare rectangle.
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
    /// represents the math minus shape
    /// </summary>
    internal class ShapeMathMinusShape2007 : BaseShape
    {


        /// <summary>
        /// This text box holds the whole shape box from the constructor until GenerateRoundedGraph
        /// draws a bar with thickness.
        /// </summary>
        RectangleF mTextRect = new RectangleF();

        /// <summary>
        ///  Construct
        /// </summary>
        internal ShapeMathMinusShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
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
            float minus = 0f;
            if (_shape.Geometry != null)
            {
                if (_shape.Geometry.AdjustValues.Count > 0)
                {
                    // The bar thickness is this share of the shorter side, divided by the base
                    // Proportion.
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
            // Zero or negative thickness draws one open line at mid-height and returns early,
            // leaving mTextRect as it was.
            if (minus <= 0)
            {
                ps[0] = new PointF(0.135f * rectangle.Width + _offsetX, rectangle.Height / 2 + _offsetY);
                ps[2] = new PointF(0.865f * rectangle.Width + _offsetX, rectangle.Height / 2 + _offsetY);
                graphics.AddLine(ps[0], ps[2]);
                graphics.StartFigure();
                return graphics;
            }
            else
            {
                // A closed bar runs from 13.5% to 86.5% of the width, centered vertically; height
                // 100 and thickness 24 give a top of 38 and a bottom of 62.
                ps[0] = new PointF(0.135f * rectangle.Width + _offsetX, (rectangle.Height - minus) / 2 + _offsetY);
                ps[5] = new PointF(0.865f * rectangle.Width + this._offsetX, (rectangle.Height - minus) / 2 + _offsetY);
                ps[6] = new PointF(0.865f * rectangle.Width + _offsetX, (rectangle.Height - minus) / 2 + minus + _offsetY);
                ps[11] = new PointF(0.135f * rectangle.Width + _offsetX, (rectangle.Height - minus) / 2 + minus + _offsetY);


                graphics.AddLine(ps[0], ps[5]);
                graphics.AddLine(ps[5], ps[6]);
                graphics.AddLine(ps[6], ps[11]);
                graphics.AddLine(ps[11], ps[0]);
                graphics.CloseFigure();
            }
            // Text is laid out within the bar itself.
            this.mTextRect = new RectangleF(ps[0].X, ps[0].Y, ps[6].X - ps[0].X, ps[6].Y - ps[0].Y);
            return graphics;
        }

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
            // Despite its name, min holds the bar thickness, by default 24153 / 100000 of the
            // shorter side.
            float min = Math.Min(width, height) * 24153 / 100000;

            if (geometry != null)
            {
                if (geometry.ShapeAdjustValues.Count > 0)
                {
                    // The adjust value multiplies the shorter side directly, without the 100000
                    // division.
                    min = Math.Min(width, height) * (float)geometry.ShapeAdjustValues[0].Value;
                }
            }
            float MarginLeftRight = width * 0.135f;
            PointF[] result = new PointF[4];
            // The order is right end, bottom edge center, left end, top edge center; r = (0, 0,
            // 200, 100) with the default thickness of 24.153 gives (173, 50), (100, 62.08), (27,
            // 50) and (100, 37.92).
            result[0] = new PointF(x2 - MarginLeftRight, y);
            result[1] = new PointF(x, y + min / 2);
            result[2] = new PointF(x1 + MarginLeftRight, y);
            result[3] = new PointF(x, y - min / 2);
            return result;
        }

        internal override void DrawText()
        {
            base.DrawText(mTextRect);
        }
    }
}
