/*
 * Renders a rectangle with one end replaced by half of an ellipse. GenerateRoundedGraph picks the
 * rounded side from LineDrawType. DrawText shrinks the text rectangle, using the inner rectangle
 * of the inscribed ellipse from ShapeHelperShape2003, before drawing through the base class.
 */
namespace Aspose.Cells.Rendering
{
    using Aspose.Cells;
    using Aspose.Cells.Drawing;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    internal class FlowchartDelayShape2003 : BaseShape
    {
        internal FlowchartDelayShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape) : base(g, x, y, shape)
        {
        }

        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float x = rectangle.X;
            float y = rectangle.Y;
            float width = rectangle.Width;
            float height = rectangle.Height;
            GraphicsPath path = new GraphicsPath();
            switch (this._shape.LineDrawType)
            {
                case 1:
                case 2:
                    // Types 1 and 2 have a flat left half. The arc uses the ellipse of the full
                    // rectangle but sweeps only its right half, from the top midpoint round to the
                    // bottom midpoint.
                    path.AddLine(x, y, x + (0.5f * width), y);
                    path.AddArc(x, y, width, height, 270f, 180f);
                    path.AddLine(x + (width / 2f), y + height, x, y + height);
                    path.AddLine(x, y + height, x, y);
                    break;

                case 3:
                case 4:
                    // Types 3 and 4 mirror this. They start with the left half of the ellipse,
                    // running from its bottom midpoint up to its top midpoint.
                    path.AddArc(x, y, width, height, 90f, 180f);
                    path.AddLine(x + (width / 2f), y, x + width, y);
                    path.AddLine(x + width, y, x + width, y + height);
                    path.AddLine(x + width, y + height, x + (width / 2f), y + height);
                    break;
            }
            path.CloseFigure();
            return path;
        }

        internal override void DrawText(RectangleF rectText)
        {
            rectText = this.GetInnerRect(rectText);
            base.DrawText(rectText);
        }

        private RectangleF GetInnerRect(RectangleF rectangle)
        {
            RectangleF rectOfEllipse = ShapeHelperShape2003.GetInnerRectOfEllipse(rectangle);
            // Insets are measured from the ellipse's inner rectangle. The left edge stays put and
            // only the right side loses one horizontal inset, while top and bottom each lose the
            // vertical inset. With insets 15 and 10 on a 100 × 80 rectangle at the origin, the
            // result is (0, 10, 85, 60).
            float num = rectOfEllipse.X - rectangle.X;
            float num2 = rectOfEllipse.Y - rectangle.Y;
            float x = rectangle.X;
            float y = rectangle.Y + num2;
            return new RectangleF(x, y, rectangle.Width - num, rectangle.Height - (2f * num2));
        }
    }
}
