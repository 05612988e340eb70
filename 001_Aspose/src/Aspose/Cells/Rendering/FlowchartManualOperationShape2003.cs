/*
 * Renders a trapezoid whose narrow edge is 60% of the width and centred. LineDrawType 1 and 4 put
 * the wide edge on top, while 2 and 3 put it on the bottom. GenerateRoundedGraph builds the
 * four-point polygon, and DrawText confines the text to the narrow edge's span.
 */
namespace Aspose.Cells.Rendering
{
    using Aspose.Cells;
    using Aspose.Cells.Drawing;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    internal class FlowchartManualOperationShape2003 : BaseShape
    {
        internal FlowchartManualOperationShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape) : base(g, x, y, shape)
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
                case 4:
                    // Wide top, with the bottom running from 0.2 to 0.8 of the width, which is 20
                    // to 80 for width 100.
                    points[0] = new PointF(x, y);
                    points[1] = new PointF(x + width, y);
                    points[2] = new PointF(x + (0.8f * width), y + height);
                    points[3] = new PointF(x + (0.2f * width), y + height);
                    break;

                case 2:
                case 3:
                    // Narrow top between 0.2 and 0.8 of the width, with a full-width bottom.
                    points[0] = new PointF(x + (rectangle.Width * 0.2f), y);
                    points[1] = new PointF(x + (width * 0.8f), y);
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
            // Text spans the narrow edge at full height, from x + 20 to x + 80 for width 100. That
            // keeps it inside both slanted sides in either orientation.
            float x = rectangle.X + (rectangle.Width / 5f);
            float y = rectangle.Y;
            return new RectangleF(x, y, 0.6f * rectangle.Width, rectangle.Height);
        }
    }
}
