/*
 * Draws a rectangle straight onto the graphics, with one vertical line an eighth of the width from
 * the left and one horizontal line an eighth of the height from the top. The fill and the lines
 * are painted under antialiasing, which is set after the graphics state is saved. That state is
 * restored once the text is drawn.
 */
namespace Aspose.Cells.Rendering
{
    using Aspose.Cells;
    using Aspose.Cells.Drawing;
    using Aspose.Cells.Internal.Rendering;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    internal class FlowchartInternalStorageShape2003 : BaseShape
    {
        internal FlowchartInternalStorageShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape) : base(g, x, y, shape)
        {
        }

        internal override void DrawShapeGraph()
        {
            float x = this._offsetX;
            float y = this._offsetY;
            float width = this._shape.OriginalRect.Width;
            float height = this._shape.OriginalRect.Height;
            RectangleF rect = new RectangleF(x, y, width, height);
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(rect);
            // The brush is made from a path of the full rectangle. The path is disposed only after
            // drawing and restoring the state.
            Brush fillBrush = UtilShape2003.GetFillBrush(this._shape.Fill, path);
            GraphicsState gstate = this._graphics.Save();
            this._graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);
            GarmenixPen pen = UtilShape2003.GetPen(this._shape.Line);
            if (!this._shape.Fill.IsNoFill)
            {
                this._graphics.FillRectangle(fillBrush, rect);
            }
            if (!this._shape.Line.IsNoLine)
            {
                this._graphics.DrawRectangle(pen, x, y, width, height);
                // With width 80 and height 40, the inner lines fall at x + 10 and y + 5.
                this._graphics.DrawLine(pen, x + (width / 8f), y, x + (width / 8f), y + height);
                this._graphics.DrawLine(pen, x, y + (height / 8f), x + width, y + (height / 8f));
            }
            base.DrawText();
            this._graphics.Restore(gstate);
            path.Dispose();
        }

        internal override void DrawText(RectangleF rectText)
        {
            rectText = this.GetInnerRect(rectText);
            base.DrawText(rectText);
        }

        private RectangleF GetInnerRect(RectangleF rectangle)
        {
            float x = rectangle.X + (rectangle.Width / 8f);
            float y = rectangle.Y;
            // Text starts past the vertical line at width/8 and takes the remaining 7/8, from x +
            // 10 to x + 80 for width 80. Its vertical extent is not trimmed for the horizontal
            // line.
            return new RectangleF(x, y, (7f * rectangle.Width) / 8f, rectangle.Height);
        }
    }
}
