/*
 * Draws a left-right arrow callout: a full-height box centred across the shape, with a shaft and
 * head running out from each side. GenerateRoundedGraph turns four adjust values into an 18-point
 * polygon. DrawText narrows the text area to the box width using the same fourth value. The two
 * must keep the same formula, or the text will no longer line up with the box.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System;
using Aspose.Cells.Drawing;
using Aspose.Cells.Internal.Rendering;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Summary description for ShapeLeftRightArrowCalloutShape2007.
    /// </summary>
    internal class ShapeLeftRightArrowCalloutShape2007 : BaseShape
    {
        /// <summary>
        /// Only passes the graphics target, origin and shape model to BaseShape.
        /// </summary>
        internal ShapeLeftRightArrowCalloutShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {
        }

        /// <summary>
        /// Shaft, head height and head length all scale with the shorter side; only the box width
        /// scales with the full width. Example: a 200 by 100 box with the first three values a
        /// quarter of Proportion and the fourth a half. The shaft spans y 37.5 to 62.5. The heads
        /// span y 25 to 75 and are 25 long. The box runs from x 50 to 150.
        /// </summary>
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            System.Drawing.Drawing2D.GraphicsPath gPath = new System.Drawing.Drawing2D.GraphicsPath();
            float upLeftGraphHeight = 0;
            float horiGraphWidth = 0;
            float verGraphWidth = 0;
            float abovebelowGraphLength = 0;

            PointF[] p = new PointF[18];

            float minlength = Math.Min(rectangle.Width, rectangle.Height);
            if (_shape.Geometry != null)
            {
                if (_shape.Geometry.AdjustValues.Count > 3)
                {
                    // These are read only when the list holds at least four adjust values.
                    // upLeftGraphHeight is the full shaft thickness, split half above and half
                    // below the middle. horiGraphWidth is the head's half-height, so each head is
                    // twice it tall. verGraphWidth is the head length.
                    upLeftGraphHeight = minlength * (Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion);
                    horiGraphWidth = minlength * (Convert.ToSingle(_shape.Geometry.AdjustValues[1])) / Proportion;
                    verGraphWidth = minlength * (Convert.ToSingle(_shape.Geometry.AdjustValues[2])) / Proportion;
                    // The share of the full width taken by the central box. (Width - this) / 2 is
                    // the gap on each side, and the points below use it as the box's left x.
                    abovebelowGraphLength = rectangle.Width * Convert.ToSingle(_shape.Geometry.AdjustValues[3]) / Proportion;
                }
                else
                {
                    //设置默认系统值
                    upLeftGraphHeight = minlength * (25000f / Proportion);
                    horiGraphWidth = minlength * (25000f / Proportion);
                    verGraphWidth = minlength * (25000f / Proportion);
                    abovebelowGraphLength = rectangle.Width * (48123f / Proportion);
                }
            }
            else
            {
                //设置默认系统值
                upLeftGraphHeight = minlength * (25000f / Proportion);
                horiGraphWidth = minlength * (25000f / Proportion);
                verGraphWidth = minlength * (25000f / Proportion);
                abovebelowGraphLength = rectangle.Width * (48123f / Proportion);
            }
            // The points run clockwise from the left tip: up the left head, along the shaft top,
            // and up and over the box. They continue along the right shaft and around the right
            // head to its tip at p[9], then come back the same way along the bottom.
            p[0] = new PointF(rectangle.X, rectangle.Y + rectangle.Height / 2);
            p[1] = new PointF(rectangle.X + verGraphWidth, rectangle.Y + rectangle.Height / 2 - horiGraphWidth);
            p[2] = new PointF(rectangle.X + verGraphWidth, rectangle.Y + rectangle.Height / 2 - upLeftGraphHeight / 2);
            p[3] = new PointF(rectangle.X + (rectangle.Width - abovebelowGraphLength) / 2, rectangle.Y + rectangle.Height / 2 - upLeftGraphHeight / 2);
            p[4] = new PointF(rectangle.X + (rectangle.Width - abovebelowGraphLength) / 2, rectangle.Y);
            p[5] = new PointF(rectangle.X + (rectangle.Width - abovebelowGraphLength) / 2 + abovebelowGraphLength, rectangle.Y);
            p[6] = new PointF(rectangle.X + (rectangle.Width - abovebelowGraphLength) / 2 + abovebelowGraphLength, rectangle.Y + rectangle.Height / 2 - upLeftGraphHeight / 2);
            p[7] = new PointF(rectangle.X + rectangle.Width - verGraphWidth, rectangle.Y + rectangle.Height / 2 - upLeftGraphHeight / 2);
            p[8] = new PointF(rectangle.X + rectangle.Width - verGraphWidth, rectangle.Y + rectangle.Height / 2 - horiGraphWidth);
            p[9] = new PointF(rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height / 2);
            p[10] = new PointF(rectangle.X + rectangle.Width - verGraphWidth, rectangle.Y + rectangle.Height / 2 + horiGraphWidth);
            p[11] = new PointF(rectangle.X + rectangle.Width - verGraphWidth, rectangle.Y + rectangle.Height / 2 - upLeftGraphHeight / 2 + upLeftGraphHeight);
            p[12] = new PointF(rectangle.X + (rectangle.Width - abovebelowGraphLength) / 2 + abovebelowGraphLength, rectangle.Y + rectangle.Height / 2 - upLeftGraphHeight / 2 + upLeftGraphHeight);
            p[13] = new PointF(rectangle.X + (rectangle.Width - abovebelowGraphLength) / 2 + abovebelowGraphLength, rectangle.Y + rectangle.Height);
            p[14] = new PointF(rectangle.X + (rectangle.Width - abovebelowGraphLength) / 2, rectangle.Y + rectangle.Height);
            p[15] = new PointF(rectangle.X + (rectangle.Width - abovebelowGraphLength) / 2, rectangle.Y + rectangle.Height / 2 - upLeftGraphHeight / 2 + upLeftGraphHeight);
            p[16] = new PointF(rectangle.X + verGraphWidth, rectangle.Y + rectangle.Height / 2 - upLeftGraphHeight / 2 + upLeftGraphHeight);
            p[17] = new PointF(rectangle.X + verGraphWidth, rectangle.Y + rectangle.Height / 2 + horiGraphWidth);
            // AddPolygon closes the 18 points into one figure, so no separate CloseFigure is
            // needed.
            gPath.AddPolygon(p);
            return gPath;
        }

        /// <summary>
        /// Text gets only the central box. The width uses the same formula as the polygon, and the
        /// left edge moves in by half the leftover width; Y and height stay those of OriginalRect.
        /// Example: width 200 with the fourth value half of Proportion gives X + 50 and width 100.
        /// The position comes from OriginalRect.X and Y, not from _x and _y.
        /// </summary>
        internal override void DrawText()
        {
            RectangleF rectangle = new RectangleF(_shape.OriginalRect.X, _shape.OriginalRect.Y, _shape.OriginalRect.Width, _shape.OriginalRect.Height);
            float abovebelowGraphLength = 0;

            if (_shape.Geometry != null)
            {
                if (_shape.Geometry.AdjustValues.Count > 3)
                {
                    abovebelowGraphLength = rectangle.Width * Convert.ToSingle(_shape.Geometry.AdjustValues[3]) / Proportion;
                }
                else
                {
                    //设置默认系统值
                    abovebelowGraphLength = rectangle.Width * (48123f / Proportion);
                }
            }
            else
            {
                //设置默认系统值
                abovebelowGraphLength = rectangle.Width * (48123f / Proportion);
            }
            rectangle.X += (rectangle.Width - abovebelowGraphLength) / 2;
            rectangle.Width = abovebelowGraphLength;


            base.DrawText(rectangle);
        }
    }
}
