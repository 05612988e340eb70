/*
 * Renders a triangle that points up for LineDrawType 1 and 4 and down for 2 and 3. DrawText fits
 * the text into a box inside that triangle. GetInnerRect recomputes the same three vertices so the
 * box is derived from the outline. Both methods place the vertices from _offsetX and _offsetY
 * rather than from the rectangle's X and Y, so the two must change together.
 */
namespace Aspose.Cells.Rendering
{
    using Aspose.Cells;
    using Aspose.Cells.Drawing;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    internal class FlowchartExtractShape2003 : BaseShape
    {
        internal FlowchartExtractShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape) : base(g, x, y, shape)
        {
        }

        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            GraphicsPath path = new GraphicsPath();
            PointF[] tfArray = new PointF[3];
            // Half the width gives the apex's horizontal position relative to the offset.
            float num = rectangle.Width / 2f;
            switch (this._shape.LineDrawType)
            {
                case 1:
                case 4:
                    // Apex up: the apex is at top centre and the base runs along the bottom.
                    // Vertex order is apex, bottom right, bottom left.
                    tfArray[0] = new PointF(num + this._offsetX, this._offsetY);
                    tfArray[1] = new PointF(rectangle.Width + this._offsetX, rectangle.Height + this._offsetY);
                    tfArray[2] = new PointF(this._offsetX, rectangle.Height + this._offsetY);
                    break;

                case 2:
                case 3:
                    // Apex down: the base runs along the top and the apex is at bottom centre.
                    // Vertex order is top left, top right, apex.
                    tfArray[0] = new PointF(this._offsetX, this._offsetY);
                    tfArray[1] = new PointF(rectangle.Width + this._offsetX, this._offsetY);
                    tfArray[2] = new PointF(num + this._offsetX, rectangle.Height + this._offsetY);
                    break;
            }
            // The three lines follow the vertices in array order, and CloseFigure joins the last
            // one back to the first.
            path.AddLine(tfArray[0], tfArray[1]);
            path.AddLine(tfArray[1], tfArray[2]);
            path.AddLine(tfArray[2], tfArray[0]);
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
            float num;
            // These vertices must match GenerateRoundedGraph case for case, because the box's
            // corners are taken from their midpoints.
            PointF[] tfArray = new PointF[3];
            num = rectangle.Width / 2f;
            switch (this._shape.LineDrawType)
            {
                case 1:
                case 4:
                    tfArray[0] = new PointF(num + this._offsetX, this._offsetY);
                    tfArray[1] = new PointF(rectangle.Width + this._offsetX, rectangle.Height + this._offsetY);
                    tfArray[2] = new PointF(this._offsetX, rectangle.Height + this._offsetY);
                    break;

                case 2:
                case 3:
                    tfArray[0] = new PointF(this._offsetX, this._offsetY);
                    tfArray[1] = new PointF(rectangle.Width + this._offsetX, this._offsetY);
                    tfArray[2] = new PointF(num + this._offsetX, rectangle.Height + this._offsetY);
                    break;
            }
            // The box starts at the midpoint of tfArray[0]–tfArray[2]. Apex up, it ends level with the
            // midpoint of tfArray[0]–tfArray[1]; apex down, it takes the upper half and ends level with
            // the midpoint of tfArray[1]–tfArray[2]. For apex up, 100 × 80 at offset 0, this gives x
            // 25, y 40, width 50, height 40. At half height the triangle is exactly 50 wide, so
            // the box's top corners touch its sides.
            float x = (tfArray[2].X + tfArray[0].X) / 2f;
            // Types 2 and 3 point down. The flag moves the box into the upper half of the
            // triangle.
            bool flag = (this._shape.LineDrawType == 2) || (this._shape.LineDrawType == 3);
            float y = flag ? tfArray[0].Y : ((tfArray[2].Y + tfArray[0].Y) / 2f);
            // For apex down, a 100 × 80 triangle at offset 0 gives x 25, y 0, width 50 and height
            // 40. The triangle is 50 wide at half height, so the box's bottom corners touch its
            // sides.
            float width = (flag ? ((tfArray[2].X + tfArray[1].X) / 2f) : ((tfArray[1].X + tfArray[0].X) / 2f)) - x;
            // Height is half the rectangle's in both orientations, so the box reaches exactly the
            // half-height line where the width was measured.
            float height = rectangle.Height / 2f;
            return new RectangleF(x, y, width, height);
        }
    }
}
