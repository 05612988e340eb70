/*
 * Builds a diamond touching the midpoints of the bounds, with a horizontal line across its middle,
 * and keeps text in the central half-size rectangle.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Internal.Rendering;
namespace Aspose.Cells.Rendering
{
    internal class FlowchartSortShape2003 : BaseShape
    {
        internal FlowchartSortShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, (BaseShapeDrawing)shape)
        {

        }
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {

            float x = rectangle.X;
            float y = rectangle.Y;
            float w = rectangle.Width;
            float h = rectangle.Height;
            PointF[] pts = new PointF[4];
            pts[0] = new PointF(x + w / 2, y);
            pts[1] = new PointF(x + w, y + h / 2);
            pts[2] = new PointF(x + w / 2, y + h);
            pts[3] = new PointF(x, y + h / 2);
            GraphicsPath path = new GraphicsPath();
            path.AddPolygon(pts);
            // The divider runs corner to corner at mid-height and is added to the same path after
            // the closed diamond.
            path.AddLine(x, y + h / 2, x + w, y + h / 2);
            return path;
        }
        internal override void DrawText(RectangleF rectText)
        {
            rectText = GetInnerRect(rectText);
            base.DrawText(rectText);
        }

        private RectangleF GetInnerRect(RectangleF rectangle)
        {
            // Corners at a quarter of the width and height lie exactly on the diamond's sides. For
            // 80 by 40, the text gets (x + 20, y + 10, 40, 20).
            float x = rectangle.X + rectangle.Width / 4;
            float y = rectangle.Y + rectangle.Height / 4;
            RectangleF rect1 = new RectangleF(x, y, rectangle.Width / 2, rectangle.Height / 2);
            return rect1;
        }
    }
}
