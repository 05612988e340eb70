/*
 * Renders a body with one end rounded by half an ellipse one third of the width wide, and the
 * other end pointed. LineDrawType decides which end is rounded. DrawText trims the text rectangle
 * to the straight middle section before passing it to the base class.
 */
namespace Aspose.Cells.Rendering
{
    using Aspose.Cells;
    using Aspose.Cells.Drawing;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    internal class FlowchartDisplayShape2003 : BaseShape
    {
        internal FlowchartDisplayShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape) : base(g, x, y, shape)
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
                    // Types 1 and 2 round the right end. The right half of the last-third ellipse
                    // runs from the top at 5·width/6 down to the bottom at the same x.
                    path.AddArc(x + ((2f * width) / 3f), y, width / 3f, height, 270f, 180f);
                    path.AddLine(x + ((5f * width) / 6f), y + height, x + (width / 6f), y + height);
                    // The left point sits at mid-height on the left edge, reached from width/6
                    // along both the top and the bottom.
                    path.AddLine(x + (width / 6f), y + height, x, y + (height / 2f));
                    path.AddLine(x, y + (height / 2f), x + (width / 6f), y);
                    path.AddLine(x + (width / 6f), y, x + ((5f * width) / 6f), y);
                    break;

                case 3:
                case 4:
                    // Types 3 and 4 mirror this, rounding the left end with the left half of the
                    // first-third ellipse and pointing to the right.
                    path.AddArc(x, y, width / 3f, height, 90f, 180f);
                    path.AddLine(x + (width / 6f), y, x + ((5f * width) / 6f), y);
                    path.AddLine(x + ((5f * width) / 6f), y, x + width, y + (height / 2f));
                    path.AddLine(x + width, y + (height / 2f), x + ((5f * width) / 6f), y + height);
                    path.AddLine(x + ((5f * width) / 6f), y + height, x + (width / 6f), y + height);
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
            // The middle two thirds, from width/6 to 5·width/6 (20 to 100 for width 120), lie
            // between the point's base and the arc's centre line in either orientation.
            float x = rectangle.X + (rectangle.Width / 6f);
            float y = rectangle.Y;
            return new RectangleF(x, y, (2f * rectangle.Width) / 3f, rectangle.Height);
        }
    }
}
