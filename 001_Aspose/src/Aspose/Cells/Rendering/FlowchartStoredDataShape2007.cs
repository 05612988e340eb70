/*
 * Builds the outline of a stored-data symbol: a band with one end bulging outward and the other
 * end curving inward. Each end is half of an ellipse 30% of the width wide. LineDrawType 1 and 2
 * put the bulge on the left, 3 and 4 put it on the right, and any other value returns an empty
 * path. Text is limited to the middle two thirds of the width, and GetConnectionPoints gives four
 * anchor points.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

using Aspose.Cells.Internal.Rendering;


namespace Aspose.Cells.Rendering
{
    internal class FlowchartStoredDataShape2007 : BaseShape
    {
        internal FlowchartStoredDataShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {
        }

        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float x = rectangle.X;
            float y = rectangle.Y;
            float width = rectangle.Width;
            float height = rectangle.Height;

            GraphicsPath gp = new GraphicsPath();
            switch (_shape.LineDrawType)
            {
                case 1:
                case 2:
                    // The left end is the left half of an ellipse centred at 0.15 of the width, so
                    // it bulges out to x. The right end is the left half of an ellipse centred on
                    // the right edge, swept from 270° back through 180°, so it curves inward to
                    // 0.85 of the width at mid-height.
                    gp.AddArc(x, y, 0.3f * width, height, 90, 180);
                    gp.AddLine(x + 0.15f * width, y, x + 0.85f * width, y);
                    gp.AddArc(x + 0.85f * width, y, 0.3f * width, height, 270, -180);
                    gp.AddLine(x + 0.85f * width, y + height, x + 0.15f * width, y + height);
                    break;
                case 3:
                case 4:
                    gp.AddLine(x, y, x + 0.15f * width, y);
                    // Cases 3 and 4 mirror this. The right half of an ellipse centred at 0.85 of
                    // the width bulges out to the right edge, and the right half of an ellipse
                    // centred on x curves inward to 0.15 of the width.
                    gp.AddArc(x + rectangle.Width * 0.7f, y, 0.3f * width, height, 270, 180);
                    gp.AddLine(x + 0.85f * width, y + height, x, y + height);
                    gp.AddArc(x - 0.15f * width, y, 0.3f * width, height, 90, -180);
                    break;
            }

            return gp;
        }

        internal override void DrawText(RectangleF rectText)
        {
            rectText = GetInnerRect(rectText);
            base.DrawText(rectText);
        }

        private RectangleF GetInnerRect(RectangleF rectangle)
        {
            // The text starts a sixth of the width in and is two thirds wide. A width of 180 gives
            // x+30 and a width of 120.
            float x = rectangle.X + rectangle.Width / 6;
            float y = rectangle.Y;

            RectangleF rect = new RectangleF(x, y, rectangle.Width * 2.0f / 3, rectangle.Height);
            return rect;
        }

        /// <summary>
        /// The top, bottom and left anchors sit on the box edges. The right anchor is at 85% of the
        /// width, where the inward end of the layout used by LineDrawType 1 and 2 reaches at
        /// mid-height. Example: (0,0,200,100) puts it at (170,50).
        /// </summary>
        static internal PointF[] GetConnectionPoints(RectangleF r)
        {
            float x = r.X;
            float y = r.Y;
            float right = r.X + r.Width;
            float bottom = r.Y + r.Height;
            float pJ = x + r.Width / 2;
            float pO = y + r.Height / 2;
            float width = r.Width;
            float height= r.Height;

            PointF[] points = new PointF[4];
            points[0] = new PointF(pJ, y);
            points[1] = new PointF(x, pO);
            points[2] = new PointF(pJ, bottom);
            points[3] = new PointF(right - 0.15f*width, pO);

            return points;
        }

    }
}
