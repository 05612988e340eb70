/*
 * Builds a five-sided outline, a rectangle with one end drawn to a point, whose orientation comes
 * from the shape's LineDrawType, and keeps text in its rectangular part.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Internal.Rendering;
namespace Aspose.Cells.Rendering
{
    internal class FlowchartOffpageConnectorShape2003 : BaseShape
    {
        internal FlowchartOffpageConnectorShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, (BaseShapeDrawing)shape)
        {

        }
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {

            float x = rectangle.X;
            float y = rectangle.Y;
            float w = rectangle.Width;
            float h = rectangle.Height;
            // Values 1 and 4 put the point at the bottom centre, with the sides ending at 80% of
            // the height. Values 2 and 3 put it at the top centre, with the sides starting at 20%.
            // Any other value leaves all five array entries at their default (0, 0).
            PointF[] pts = new PointF[5];
            switch (_shape.LineDrawType)
            {
                case 1:
                case 4:
                    pts[0].X = x;
                    pts[0].Y = y;
                    pts[1].X = x + w;
                    pts[1].Y = y;
                    pts[2].X = x + w;
                    pts[2].Y = y + 0.8f * h;
                    pts[3].X = x + 0.5f * w;
                    pts[3].Y = y + h;
                    pts[4].X = x;
                    pts[4].Y = y + 0.8f * h;
                    break;
                case 2:
                case 3:
                    pts[0].X = x;
                    pts[0].Y = y + rectangle.Height * 0.2f;
                    pts[1].X = x + w * 0.5f;
                    pts[1].Y = y;
                    pts[2].X = x + w;
                    pts[2].Y = y + 0.2f * h;
                    pts[3].X = x + w;
                    pts[3].Y = y + h;
                    pts[4].X = x;
                    pts[4].Y = y + h;
                    break;
            }
            GraphicsPath path = new GraphicsPath();
            path.AddPolygon(pts);
            return path;
        }
        internal override void DrawText(RectangleF rectText)
        {
            rectText = GetInnerRect(rectText);
            base.DrawText(rectText);
        }

        private RectangleF GetInnerRect(RectangleF rectangle)
        {
            float x = rectangle.X;
            float y = rectangle.Y;
            // Text skips the pointed fifth of the height: for 1 and 4 it keeps the top, and for 2
            // and 3 it moves down by 20%. With height 50 that means y + 10, and in every case a
            // height of 40.
            switch (_shape.LineDrawType)
            {
                case 1:
                case 4:
                    break;
                case 2:
                case 3:
                    y = rectangle.Y + rectangle.Height * 0.2f;
                    break;
            }
            RectangleF rect1 = new RectangleF(x, y, rectangle.Width, rectangle.Height * 0.8f);
            return rect1;
        }
    }
}
