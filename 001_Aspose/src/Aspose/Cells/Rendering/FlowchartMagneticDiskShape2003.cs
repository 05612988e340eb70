/*
 * Draws a vertical cylinder straight onto the graphics. The shape is built from two ellipses, each
 * a third of the height tall, one at the top and one at the bottom, joined by straight sides
 * through their centres. The top ellipse is drawn in full, while only the lower half of the bottom
 * one shows. Fill goes first, then the outline, then the text, all inside a saved graphics state
 * with antialiasing on.
 */
namespace Aspose.Cells.Rendering
{
    using Aspose.Cells;
    using Aspose.Cells.Drawing;
    using Aspose.Cells.Internal.Rendering;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    internal class FlowchartMagneticDiskShape2003 : BaseShape
    {
        internal FlowchartMagneticDiskShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape) : base(g, x, y, shape)
        {
        }

        internal override void DrawShapeGraph()
        {
            float x = this._offsetX;
            float y = this._offsetY;
            float width = this._shape.OriginalRect.Width;
            float height = this._shape.OriginalRect.Height;
            RectangleF rect = new RectangleF(x, y, width, height);
            GraphicsState gstate = this._graphics.Save();
            this._graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(rect);
            Brush fillBrush = UtilShape2003.GetFillBrush(this._shape.Fill, path);
            GarmenixPen pen = UtilShape2003.GetPen(this._shape.Line);
            if (!this._shape.Fill.IsNoFill)
            {
                // The top ellipse spans y to y + height/3. With height 120 that is 0 to 40,
                // centred at 20.
                this._graphics.FillEllipse(fillBrush, x, y, width, height / 3f);
                GraphicsPath path2 = new GraphicsPath();
                // The body path runs along the lower half of the top ellipse from right to left,
                // down the left side, along the bottom ellipse, and up the right side.
                path2.AddArc(x, y, width, height / 3f, 0f, 180f);
                path2.AddLine(x, y + (height / 6f), x, y + ((5f * height) / 6f));
                // A sweep of -180 starting at 180° runs counterclockwise through 90°, so it
                // follows the lower half of the bottom ellipse from left to right. With height 120
                // that ellipse spans 80 to 120.
                path2.AddArc(x, y + ((2f * height) / 3f), width, height / 3f, 180f, -180f);
                path2.AddLine(x + width, y + ((5f * height) / 6f), x + width, y + (height / 6f));
                path2.CloseFigure();
                this._graphics.FillPath(fillBrush, path2);
                path2.Dispose();
            }
            path.Dispose();
            if (!this._shape.Line.IsNoLine)
            {
                this._graphics.DrawEllipse(pen, x, y, width, height / 3f);
                this._graphics.DrawArc(pen, x, y, width, height / 3f, 0f, 180f);
                // The sides run between the ellipse centres at height/6 and 5·height/6, which are
                // 20 and 100 for height 120.
                this._graphics.DrawLine(pen, x, y + (height / 6f), x, y + ((5f * height) / 6f));
                this._graphics.DrawArc(pen, x, y + ((2f * height) / 3f), width, height / 3f, 180f, -180f);
                this._graphics.DrawLine(pen, x + width, y + ((5f * height) / 6f), x + width, y + (height / 6f));
            }
            base.DrawText();
            this._graphics.Restore(gstate);
        }

        internal override void DrawText(RectangleF rectText)
        {
            rectText = this.GetInnerRect(rectText);
            base.DrawText(rectText);
        }

        private RectangleF GetInnerRect(RectangleF rectangle)
        {
            float x = rectangle.X;
            // Text starts below the top ellipse at height/3 and is height/2 tall. For height 120
            // it covers 40 to 100, ending at the bottom ellipse's centre line.
            float y = rectangle.Y + ((2f * rectangle.Height) / 6f);
            return new RectangleF(x, y, rectangle.Width, (rectangle.Height * 3f) / 6f);
        }
    }
}
