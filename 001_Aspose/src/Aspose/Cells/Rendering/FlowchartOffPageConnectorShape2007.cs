/*
 * Draws the flowchart off-page connector as a five-sided outline: a rectangle whose short end
 * narrows to a point, which is at the bottom for LineDrawType 1 or 4 and at the top for 2 or 3.
 * Text is drawn in the part of the rectangle the point does not take up.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
namespace Aspose.Cells.Rendering
{
    class FlowchartOffPageConnectorShape2007 : BaseShape
    {
        internal FlowchartOffPageConnectorShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {


        }
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float X = rectangle.X;
            float Y = rectangle.Y;
            float w = rectangle.Width;
            float h = rectangle.Height;
            PointF[] points = new PointF[5];


            // Any LineDrawType other than 1 to 4 matches no case and leaves all five points at
            // (0,0).
            switch (_shape.LineDrawType)
            {
                case 1:
                case 4:
                    // Points go clockwise from the top-left: a flat top, sides down to 0.8h, then
                    // the apex at the bottom centre. For a 100x100 box at the origin, the apex is
                    // (50,100) and the sides end at y=80.
                    points[0] = new PointF(X, Y);
                    points[1] = new PointF(X + w, Y);
                    points[2] = new PointF(X + w, Y + 0.8f * h);
                    points[3] = new PointF(X + 0.5f * w, Y + h);
                    points[4] = new PointF(X, Y + 0.8f * h);
                    break;
                case 2:
                case 3:
                    // This is the same pentagon flipped: the apex is at the top centre, the sides
                    // start at 0.2h and the base lies flat along Y+h.
                    points[0] = new PointF(X, Y + rectangle.Height * 0.2f);
                    points[1] = new PointF(X + w * 0.5f, Y);
                    points[2] = new PointF(X + w, Y + 0.2f * h);
                    points[3] = new PointF(X + w, Y + h);
                    points[4] = new PointF(X, Y + h);
                    break;
            }
            GraphicsPath gp = new GraphicsPath();
            gp.AddPolygon(points);
            return gp;

        }

        internal override void DrawText(RectangleF rectText)
        {
            rectText = this.GetInnerRect(rectText);
            base.DrawText(rectText);
        }

        /// <summary>
        /// Keeps the full width and takes 0.8 of the height, skipping the band the pointed end
        /// uses. For y=0 and h=100, types 1/4 give y 0..80 and types 2/3 give y 20..100.
        /// </summary>
        private RectangleF GetInnerRect(RectangleF rectangle)
        {
            float x = rectangle.X;
            float y = rectangle.Y;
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
            RectangleF rect = new RectangleF(x, y, rectangle.Width, rectangle.Height * 0.8f);
            return rect;
        }

    }
}
