/*
 * Builds a rectangle whose top and bottom edges are waves, each made of two half-ellipse arcs half
 * the width wide and 0.2 of the height tall, and keeps text in the straight middle band.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Internal.Rendering;
namespace Aspose.Cells.Rendering
{
    internal class FlowchartPunchedTapeShape2003 : BaseShape
    {
        internal FlowchartPunchedTapeShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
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
            // Positive sweeps run clockwise on screen. For 1 and 3 the top goes hump then dip, and
            // the bottom is the top flipped upside down; 2 and 4 reverse the order. The sides join
            // the arc ends at 0.1 and 0.9 of the height. Any other value returns an empty path.
            switch (_shape.LineDrawType)
            {
                case 1:
                case 3:
                    path.AddArc(x, y, 0.5f * w, 0.2f * h, 180, -180);
                    path.AddArc(x + 0.5f * w, y, 0.5f * w, 0.2f * h, 180, 180);
                    path.AddLine(x + w, y + 0.1f * h, x + w, y + 0.9f * h);
                    path.AddArc(x + 0.5f * w, y + 0.8f * h, 0.5f * w, 0.2f * h, 0, -180);
                    path.AddArc(x, y + 0.8f * h, 0.5f * w, 0.2f * h, 0, 180);
                    path.AddLine(x, y + 0.9f * h, x, y + 0.1f * h);
                    break;

                case 2:
                case 4:
                    path.AddArc(x, y, 0.5f * w, 0.2f * h, 180, 180);
                    path.AddArc(x + rectangle.Width * 0.5f, y, 0.5f * w, 0.2f * h, 180, -180);
                    path.AddLine(x + w, y + 0.1f * h, x + w, y + 0.9f * h);
                    path.AddArc(x + rectangle.Width * 0.5f, y + 0.8f * h, 0.5f * w, 0.2f * h, 0, 180);
                    path.AddArc(x, y + 0.8f * h, 0.5f * w, 0.2f * h, 0, -180);
                    path.AddLine(x, y + 0.9f * h, x, y + 0.1f * h);
                    break;
            }
            return path;
        }
        internal override void DrawText(RectangleF rectText)
        {
            rectText = GetInnerRect(rectText);
            base.DrawText(rectText);
        }

        private RectangleF GetInnerRect(RectangleF rectangle)
        {
            // The text band starts below the top wave and ends above the bottom one: with height
            // 100 it begins at y + 20 and is 60 tall.
            float x = rectangle.X;
            float y = rectangle.Y + rectangle.Height * 0.2f;
            RectangleF rect1 = new RectangleF(x, y, rectangle.Width, rectangle.Height * 0.6f);
            return rect1;
        }
    }
}
