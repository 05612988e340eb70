/*
 * Builds the outline of a flowchart card as a five-point polygon with one corner cut off, and
 * keeps text out of the top band of the shape. The shape's LineDrawType picks which corner
 * GenerateRoundedGraph cuts. DrawText passes its rectangle through GetInnerRect before handing it
 * to the base class.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    internal class FlowchartCardShape2007 : BaseShape
    {
        internal FlowchartCardShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) :
            base(g, x, y, shape)
        {
        }
        
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float left = rectangle.X;
            float top = rectangle.Y;
            float swidth = rectangle.Width;
            float sheight = rectangle.Height;

            PointF[] pts = new PointF[5];

            // Each case cuts 20% of the width and height off one corner: 1 top-left, 2
            // bottom-left, 3 bottom-right, 4 top-right.
            switch (_shape.LineDrawType)
            {
                case 1:
                    // For a 100x50 rectangle at the origin, the cut edge runs from (20,0) to
                    // (0,10).
                    pts[0] = new PointF(left + 0.2f * swidth, top);
                    pts[1] = new PointF(left + swidth, top);
                    pts[2] = new PointF(left + swidth, top + sheight);
                    pts[3] = new PointF(left, top + sheight);
                    pts[4] = new PointF(left, top + 0.2f * sheight);
                    break;
                case 2:
                    pts[0] = new PointF(left, top);
                    pts[1] = new PointF(left + swidth, top);
                    pts[2] = new PointF(left + swidth, top + sheight);
                    pts[3] = new PointF(left + 0.2f * swidth, top + sheight);
                    pts[4] = new PointF(left, top + 0.8f * sheight);
                    break;
                case 3:
                    pts[0] = new PointF(left, top);
                    pts[1] = new PointF(left + swidth, top);
                    pts[2] = new PointF(left + swidth, top + 0.8f * sheight);
                    pts[3] = new PointF(left + 0.8f * swidth, top + sheight);
                    pts[4] = new PointF(left, top + sheight);
                    break;
                case 4:
                    pts[0] = new PointF(left, top);
                    pts[1] = new PointF(left + 0.8f * swidth, top);
                    pts[2] = new PointF(left + swidth, top + 0.2f * sheight);
                    pts[3] = new PointF(left + swidth, top + sheight);
                    pts[4] = new PointF(left, top + sheight);
                    break;
                default:
                    break;
            }

            GraphicsPath graph = new GraphicsPath();

            // The polygon closes itself from the last point back to the first, which draws the
            // diagonal cut.
            graph.AddPolygon(pts);
            return graph;
        }

        internal override void DrawText(RectangleF rectText)
        {
            // The text box shrinks before the base class lays text out in it.
            rectText = this.GetInnerRect(rectText);
            base.DrawText(rectText);
        }

        /// <summary>
        /// Drops the top 20% of the height and keeps the full width, whatever corner is cut: y=10,
        /// height 50 gives y=20, height 40.
        /// </summary>
        private RectangleF GetInnerRect(RectangleF rectangle)
        {
            float x = rectangle.X;
            float y = rectangle.Y + rectangle.Height * 0.2f;
            RectangleF rect1 = new RectangleF(x, y, rectangle.Width, rectangle.Height * 0.8f);

            return rect1;
        }
    }
}
