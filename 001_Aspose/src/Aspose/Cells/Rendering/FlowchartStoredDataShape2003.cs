/*
 * Builds an outline with one rounded end bulging out and the opposite end curving in, chosen by
 * LineDrawType, and keeps text in the middle two thirds of the width.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Internal.Rendering;
namespace Aspose.Cells.Rendering
{
    internal class FlowchartStoredDataShape2003 : BaseShape
    {
        internal FlowchartStoredDataShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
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
            // For 1 and 2, the left end is a half ellipse 0.3 of the width wide that bulges
            // outward. The right end is an arc of an equal ellipse starting at 0.85 of the width
            // that bows inward. Values 3 and 4 mirror this left to right, and any other value
            // returns an empty path.
            switch (_shape.LineDrawType)
            {
                case 1:
                case 2:
                    path.AddArc(x, y, 0.3f * w, h, 90f, 180);
                    path.AddLine(x + 0.15f * w, y, x + 0.85f * w, y);
                    path.AddArc(x + 0.85f * w, y, 0.3f * w, h, 270, -180);
                    path.AddLine(x + 0.85f * w, y + h, x + 0.15f * w, y + h);
                    break;

                case 3:
                case 4:
                    path.AddLine(x, y, x + 0.15f * w, y);
                    path.AddArc(x + rectangle.Width * 0.7f, y, 0.3f * w, h, 270, 180);
                    path.AddLine(x + 0.85f * w, y + h, x, y + h);
                    path.AddArc(x - 0.15f * w, y, 0.3f * w, h, 90, -180);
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
            // With width 90, the text starts at x + 15 and is 60 wide.
            float x = rectangle.X + rectangle.Width / 6;
            float y = rectangle.Y;
            RectangleF rect1 = new RectangleF(x, y, rectangle.Width * (2f / 3f), rectangle.Height);
            return rect1;
        }
    }
}
