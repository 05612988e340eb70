/*
 * Renders a quadrilateral with one corner pulled in by a fifth of the height, which slants one
 * edge. LineDrawType chooses which corner. GenerateRoundedGraph builds the four-point polygon.
 * DrawText passes the base class a text rectangle of full width and 0.8 of the height, placed on
 * the side away from the slant.
 */
namespace Aspose.Cells.Rendering
{
    using Aspose.Cells;
    using Aspose.Cells.Drawing;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    internal class FlowchartManualInputShape2003 : BaseShape
    {
        internal FlowchartManualInputShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape) : base(g, x, y, shape)
        {
        }

        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float x = rectangle.X;
            float y = rectangle.Y;
            float width = rectangle.Width;
            float height = rectangle.Height;
            PointF[] points = new PointF[4];
            switch (this._shape.LineDrawType)
            {
                case 1:
                    // Type 1 lowers the top-left corner to 0.2 of the height, so the top edge
                    // rises to the right. With height 50 the left corner sits at y + 10.
                    points[0] = new PointF(x, y + (0.2f * height));
                    points[1] = new PointF(x + width, y);
                    points[2] = new PointF(x + width, y + height);
                    points[3] = new PointF(x, y + height);
                    break;

                case 2:
                    points[0] = new PointF(x, y);
                    points[1] = new PointF(x + width, y);
                    points[2] = new PointF(x + width, y + height);
                    // Type 2 raises the bottom-left corner to 0.8 of the height.
                    points[3] = new PointF(x, y + (0.8f * height));
                    break;

                case 3:
                    points[0] = new PointF(x, y);
                    points[1] = new PointF(x + width, y);
                    // Type 3 raises the bottom-right corner instead.
                    points[2] = new PointF(x + width, y + (0.8f * height));
                    points[3] = new PointF(x, y + height);
                    break;

                case 4:
                    points[0] = new PointF(x, y);
                    // Type 4 lowers the top-right corner, mirroring type 1.
                    points[1] = new PointF(x + width, y + (0.2f * rectangle.Height));
                    points[2] = new PointF(x + width, y + height);
                    points[3] = new PointF(x, y + height);
                    break;
            }
            GraphicsPath path = new GraphicsPath();
            path.AddPolygon(points);
            return path;
        }

        internal override void DrawText(RectangleF rectText)
        {
            rectText = this.GetInnerRect(rectText);
            base.DrawText(rectText);
        }

        private RectangleF GetInnerRect(RectangleF rectangle)
        {
            float x = rectangle.X;
            float y = rectangle.Y;
            // Every outcome has the full width and 0.8 of the height. The cases decide only
            // whether the box starts at the top or 0.2 of the height down.
            switch (this._shape.LineDrawType)
            {
                case 1:
                    x = rectangle.X;
                    y = rectangle.Y + (0.2f * rectangle.Height);
                    // Slanted top: for height 50 the text band covers y + 10 to y + 50, below the
                    // lower end of the slant.
                    return new RectangleF(x, y, rectangle.Width, rectangle.Height * 0.8f);

                case 2:
                    // Slanted bottom: the band covers the top 0.8, which is 0 to 40 for height 50.
                    return new RectangleF(x, y, rectangle.Width, rectangle.Height * 0.8f);

                case 3:
                    return new RectangleF(x, y, rectangle.Width, rectangle.Height * 0.8f);

                case 4:
                    x = rectangle.X;
                    y = rectangle.Y + (0.2f * rectangle.Height);
                    break;
            }
            // Type 4 reaches this point shifted down like type 1. Any other LineDrawType keeps the
            // unshifted top position.
            return new RectangleF(x, y, rectangle.Width, rectangle.Height * 0.8f);
        }
    }
}
