/*
 * Draws the flowchart collate symbol, two triangles that meet point to point in the middle of the
 * box, and limits the text to the central half of the box.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Defines flowchart collate
    /// </summary>
    internal class FlowchartCollateShape2003 : BaseShape
    {
        /// <summary>
        /// Constructor of flowchart collate
        /// </summary>
        /// <param name="g"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="shape"></param>
        internal FlowchartCollateShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, (shape))
        {
        }

        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float x = rectangle.X;
            float y = rectangle.Y;
            float width = rectangle.Width;
            float height = rectangle.Height;

            PointF[] vertex = new PointF[4];

            // The vertices are filled out of index order, so the polygon runs top-left, top-right,
            // bottom-left, bottom-right. Its two diagonal edges cross at the centre, which forms
            // the hourglass of two triangles.
            vertex[0] = new PointF(x, y);
            vertex[1] = new PointF(x + width, y);
            vertex[3] = new PointF(x + width, y + height);
            vertex[2] = new PointF(x, y + height);

            GraphicsPath gp = new GraphicsPath();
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
            // The text box is the central rectangle, inset by a quarter on each side. For example,
            // 100x60 at (0,0) gives 50x30 at (25,15).
            float x = rectangle.X + rectangle.Width / 4;
            float y = rectangle.Y + rectangle.Height / 4;

            RectangleF rectInner = new RectangleF(x, y, rectangle.Width / 2, rectangle.Height / 2);
            return rectInner;
        }
    }
}
