/*
 * Draws the flowchart alternate-process outline, a rectangle with four quarter-circle corners, and
 * shrinks the text box so the text stays clear of those corners. GenerateRoundedGraph and
 * GetInnerRect work out the corner size the same way, so the outline and the text inset scale
 * together. DrawText applies the inset and then hands off to the base drawing.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Defines FlowchartAlternateprocessShape
    /// </summary>
    internal class FlowchartAlternateProcessShape2003 : BaseShape
    {
        /// <summary>
        /// Constructor of FlowchartAlternateprocess
        /// </summary>
        /// <param name="g"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="shape"></param>
        internal FlowchartAlternateProcessShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, (shape))
        {
        }

        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float arcValue;
            float x_diameter;

            GraphicsPath gp = new GraphicsPath();

            // The corner radius is a fifth of the shorter side, and each arc sits in a square
            // twice that size. For example, 100x50 gives a radius of 10 and a 20x20 box at each
            // corner.
            x_diameter = Math.Min(rectangle.Width, rectangle.Height) * 0.2f;
            // A zero or negative size leaves no room for arcs, so a plain rectangle is returned
            // instead.
            if (x_diameter <= 0)
            {
                gp.AddRectangle(rectangle);
                gp.CloseFigure();
                return gp;
            }

            arcValue = x_diameter * 2;
            SizeF size = new SizeF(arcValue, arcValue);
            RectangleF rect = new RectangleF(rectangle.Location, size);
            // The arcs run clockwise from the top-left corner, 180 to 270 degrees. GraphicsPath
            // joins one arc to the next with a straight segment, which forms the four sides. Each
            // move of rect reuses the coordinate set by the step before it, so the X and Y updates
            // must stay in this order.
            gp.AddArc(rect, 180, 90);
            rect.X = rectangle.Right - arcValue;
            gp.AddArc(rect, 270, 90);
            rect.Y = rectangle.Bottom - arcValue;
            gp.AddArc(rect, 0, 90);
            rect.X = rectangle.Left;
            gp.AddArc(rect, 90, 90);
            gp.CloseFigure();
            return gp;
        }

        internal override void DrawText(RectangleF rectText)
        {
            rectText = GetInnerRect(rectText);
                
            base.DrawText(rectText);
        }

        private RectangleF GetInnerRect(RectangleF rectangle)
        {
            float arcValue;
            float x_diameter;

            GraphicsPath gp = new GraphicsPath();

            // This uses the same corner size as the outline so that the text inset follows the
            // drawn corners.
            x_diameter = Math.Min(rectangle.Width, rectangle.Height) * 0.2f;
            if (x_diameter <= 0)
            {
               return rectangle;
            }

            arcValue = x_diameter * 2;
            RectangleF rect = new RectangleF(rectangle.X, rectangle.Y, arcValue, arcValue);
            // The helper's result for the top-left corner box sets the inset, which is then
            // applied equally on all four sides. If the helper placed it 3 units in from the
            // corner, a 100x50 rectangle at (0,0) would become 94x44 at (3,3).
            RectangleF innerRect = ShapeHelperShape2003.GetInnerRectOfEllipse(rect);

            float offsetX = innerRect.X - rectangle.X;
            float offsetY = innerRect.Y - rectangle.Y;
            float newX = innerRect.X;
            float newY = innerRect.Y;

            RectangleF newRect = new RectangleF(newX, newY,
                rectangle.Width - 2f * offsetX, rectangle.Height - 2f * offsetY);
            return newRect;
        }
    }
}
