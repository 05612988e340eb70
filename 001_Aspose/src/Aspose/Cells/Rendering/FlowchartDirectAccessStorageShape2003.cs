/*
 * Draws a horizontal cylinder straight onto the graphics rather than through a generated outline
 * path. DrawShapeGraph works in thirds of the width. An ellipse across the right third forms the
 * visible end, and a body path joins the left half of the left-third ellipse to the left half of
 * the right one. Fill is painted before the outline, both under antialiasing, and the saved
 * graphics state is restored after the text is drawn.
 */
namespace Aspose.Cells.Rendering
{
    using Aspose.Cells;
    using Aspose.Cells.Drawing;
    using Aspose.Cells.Internal.Rendering;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    internal class FlowchartDirectAccessStorageShape2003 : BaseShape
    {
        internal FlowchartDirectAccessStorageShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape) : base(g, x, y, shape)
        {
        }

        internal override void DrawShapeGraph()
        {
            float x = this._offsetX;
            float y = this._offsetY;
            float width = this._shape.OriginalRect.Width;
            float height = this._shape.OriginalRect.Height;
            RectangleF rect = new RectangleF(x, y, width, height);
            // Saving here lets the antialias setting, and anything the text drawing changes, be
            // rolled back at the end.
            GraphicsState gstate = this._graphics.Save();
            this._graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(rect);
            // The brush is built against a path of the whole bounding rectangle, not against the
            // individual pieces it paints.
            Brush fillBrush = UtilShape2003.GetFillBrush(this._shape.Fill, path);
            GarmenixPen pen = UtilShape2003.GetPen(this._shape.Line);
            if (!this._shape.Fill.IsNoFill)
            {
                // The right end is filled as a full ellipse. With width 120 it spans 80 to 120,
                // with its centre line at 100.
                this._graphics.FillEllipse(fillBrush, x + ((2f * width) / 3f), y, width / 3f, height);
                GraphicsPath path2 = new GraphicsPath();
                path2.AddArc(x + ((2f * width) / 3f), y, width / 3f, height, 90f, 180f);
                // The body runs between the two ellipse centres at width/6 and 5·width/6, which
                // are 20 and 100 for width 120.
                path2.AddLine(x + ((5f * width) / 6f), y + height, x + (width / 6f), y + height);
                path2.AddArc(x, y, width / 3f, height, 90f, 180f);
                path2.AddLine(x + (width / 6f), y, x + ((5f * width) / 6f), y);
                path2.CloseFigure();
                this._graphics.FillPath(fillBrush, path2);
                path2.Dispose();
            }
            fillBrush.Dispose();
            path.Dispose();
            if (!this._shape.Line.IsNoLine)
            {
                this._graphics.DrawEllipse(pen, x + ((2f * width) / 3f), y, width / 3f, height);
                // Redrawing the left half of the right ellipse traces the body's right boundary
                // over the full ellipse outline.
                this._graphics.DrawArc(pen, x + ((2f * width) / 3f), y, width / 3f, height, 90f, 180f);
                this._graphics.DrawLine(pen, x + ((5f * width) / 6f), y + height, x + (width / 6f), y + height);
                this._graphics.DrawArc(pen, x, y, width / 3f, height, 90f, 180f);
                this._graphics.DrawLine(pen, x + (width / 6f), y, x + ((5f * width) / 6f), y);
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
            // Text starts at width/6 and is width/2 wide. For width 120 it covers 20 to 80, ending
            // where the right end ellipse begins.
            float x = rectangle.X + (rectangle.Width / 6f);
            float y = rectangle.Y;
            return new RectangleF(x, y, rectangle.Width / 2f, rectangle.Height);
        }
    }
}
