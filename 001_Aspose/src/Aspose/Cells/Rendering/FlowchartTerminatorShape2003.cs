/*
 * Builds a pill-shaped outline from two half ellipses, each 0.3 of the width wide, joined by
 * straight top and bottom edges. Text is inset by the margins of an end ellipse's inner rectangle.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Internal.Rendering;
namespace Aspose.Cells.Rendering
{
    internal class FlowchartTerminatorShape2003 : BaseShape
    {
        internal FlowchartTerminatorShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, (BaseShapeDrawing)shape)
        {

        }

        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float x = rectangle.X;
            float y = rectangle.Y;
            float w = rectangle.Width;
            float h = rectangle.Height;
            GraphicsPath path = new GraphicsPath();
            // The right arc runs from the top through the rightmost point to the bottom, and the
            // left arc from the bottom through the leftmost point back to the top, so the path
            // goes round clockwise.
            path.AddArc(x + 0.7f * w, y, 0.3f * w, h, 270, 180);
            path.AddLine(x + 0.85f * w, y + h, x + 0.15f * w, y + h);
            path.AddArc(x, y, 0.3f * w, h, 90, 180);
            path.AddLine(x + 0.15f * w, y, x + 0.85f * w, y);
            return path;
        }
        internal override void DrawText(RectangleF rectText)
        {
            rectText = GetInnerRect(rectText);
            base.DrawText(rectText);
        }

        private RectangleF GetInnerRect(RectangleF rectangle)
        {
            RectangleF frontEllipseRect = new RectangleF(rectangle.X, rectangle.Y, rectangle.Width * 0.3f, rectangle.Height);
            RectangleF rect2 = ShapeHelperShape2003.GetInnerRectOfEllipse(frontEllipseRect);
            // px and py are the inner rectangle's inset from the left ellipse's corner; the same
            // inset is taken off every side of the whole shape.
            float px = rect2.X - rectangle.X;
            float py = rect2.Y - rectangle.Y;
            float x = rect2.X;
            float y = rect2.Y;
            RectangleF rect1 = new RectangleF(x, y, rectangle.Width - 2 * px, rectangle.Height - 2 * py);
            return rect1;
        }
    }
}
