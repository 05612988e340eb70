/*
 * Renders a downward-pointing triangle that is the same for every LineDrawType. DrawText fits the
 * text into a box in the triangle's upper half before drawing it through the base class.
 */
namespace Aspose.Cells.Rendering
{
    using Aspose.Cells;
    using Aspose.Cells.Drawing;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    internal class FlowchartMergeShape2003 : BaseShape
    {
        internal FlowchartMergeShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape) : base(g, x, y, shape)
        {
        }

        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float x = rectangle.X;
            float y = rectangle.Y;
            float width = rectangle.Width;
            float height = rectangle.Height;
            GraphicsPath path = new GraphicsPath();
            // Vertices are top left, top right and bottom centre. AddPolygon closes the figure.
            path.AddPolygon(new PointF[] { new PointF(x, y), new PointF(x + width, y), new PointF(x + (width / 2f), y + height) });
            return path;
        }

        internal override void DrawText(RectangleF rectText)
        {
            rectText = this.GetInnerRect(rectText);
            base.DrawText(rectText);
        }

        private RectangleF GetInnerRect(RectangleF rectangle)
        {
            // The box starts at width/4 and takes half the width and half the height. For 100 × 60
            // at the origin it is (25, 0, 50, 30). The triangle is exactly 50 wide at y 30, so the
            // box's bottom corners touch its sides.
            float x = rectangle.X + (rectangle.Width / 4f);
            float y = rectangle.Y;
            return new RectangleF(x, y, rectangle.Width / 2f, rectangle.Height / 2f);
        }
    }
}
