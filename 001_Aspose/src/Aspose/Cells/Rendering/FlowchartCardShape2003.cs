/*
 * Draws the flowchart card outline as a five-point polygon: the bounding rectangle with one corner
 * cut off diagonally. The shape's LineDrawType chooses which corner is cut, and each cut spans 20%
 * of the width and 20% of the height. The text is placed in the lower 80% of the box.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Defines flow chart card
    /// </summary>
    internal class FlowchartCardShape2003 : BaseShape
    {
        /// <summary>
        /// Constructor of Flow chart card
        /// </summary>
        /// <param name="g"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="shape"></param>
        internal FlowchartCardShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, (shape))
        {
        }

        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float x = rectangle.X;
            float y = rectangle.Y;
            float width = rectangle.Width;
            float height = rectangle.Height;

            PointF[] vertex = new PointF[5];

            // Values 1 to 4 cut the top-left, bottom-left, bottom-right and top-right corner in
            // that order. For a 100x50 box at the origin, case 1 gives (20,0), (100,0), (100,50),
            // (0,50), (0,10). Any other value leaves every vertex at the default (0,0).
            switch (_shape.LineDrawType)
            {
                case 1:
                    vertex[0] = new PointF(x + 0.2f * width, y);
                    vertex[1] = new PointF(x + width, y);
                    vertex[2] = new PointF(x + width, y + height);
                    vertex[3] = new PointF(x, y + height);
                    vertex[4] = new PointF(x, y + 0.2f * height);
                    break;
                case 2:
                    vertex[0] = new PointF(x, y);
                    vertex[1] = new PointF(x + width, y);
                    vertex[2] = new PointF(x + width, y + height);
                    vertex[3] = new PointF(x + 0.2f * width, y + height);
                    vertex[4] = new PointF(x, y + 0.8f * height);
                    break;
                case 3:
                    vertex[0] = new PointF(x, y);
                    vertex[1] = new PointF(x + width, y);
                    vertex[2] = new PointF(x + width, y + 0.8f * height);
                    vertex[3] = new PointF(x + 0.8f * width, y + height);
                    vertex[4] = new PointF(x, y + height);
                    break;
                case 4:
                    vertex[0] = new PointF(x, y);
                    vertex[1] = new PointF(x + 0.8f * width, y);
                    vertex[2] = new PointF(x + width, y + 0.2f * height);
                    vertex[3] = new PointF(x + width, y + height);
                    vertex[4] = new PointF(x, y + height);
                    break;
            }
            GraphicsPath gp = new GraphicsPath();
            // The polygon is closed back to the first vertex, so the cut edge runs from the last
            // point to the first.
            gp.AddPolygon(vertex);
            return gp;
        }

        internal override void DrawText(RectangleF rectText)
        {
            rectText = GetInnerRect(rectText);
            base.DrawText(rectText);
        }

        private RectangleF GetInnerRect(RectangleF rectangle)
        {
            float x = rectangle.X;
            // The text always drops the top 20% of the height and keeps the full width, whichever
            // corner is cut. For example, 100x50 at (0,0) gives a 100x40 text box starting at
            // y=10.
            float y = rectangle.Y + rectangle.Height * 0.2f;

            RectangleF rectInner = new RectangleF(x, y, rectangle.Width, rectangle.Height * 0.8f);
            return rectInner;
        }
    }
}
