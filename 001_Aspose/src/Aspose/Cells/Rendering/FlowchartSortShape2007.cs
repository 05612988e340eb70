/*
 * Draws the flowchart sort shape: a diamond touching the midpoint of each side of the bounds,
 * crossed by a horizontal line. Text goes in a centred rectangle of half the size, which fits
 * inside the diamond.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
namespace Aspose.Cells.Rendering
{
    class FlowchartSortShape2007 : BaseShape
    {
        internal FlowchartSortShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {


        }
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float X = rectangle.X;
            float Y = rectangle.Y;
            float W = rectangle.Width;
            float H = rectangle.Height;

            PointF[] points = new PointF[4];
            // The corners run clockwise from the top centre, so each one is a side midpoint of the
            // bounds.
            points[0] = new PointF(X + W / 2, Y);
            points[1] = new PointF(X + W, Y + H / 2);
            points[2] = new PointF(X + W / 2, Y + H);
            points[3] = new PointF(X, Y + H / 2);
            GraphicsPath gp = new GraphicsPath();
            gp.AddPolygon(points);
            // AddPolygon closes its figure, so this line starts a new figure along the middle from
            // the left corner to the right corner.
            gp.AddLine(X, Y + H / 2, X + W, Y + H / 2);
            return gp;

        }

        internal override void DrawText(RectangleF rectText)
        {
            rectText = this.GetInnerRect(rectText);
            base.DrawText(rectText);
        }

        /// <summary>
        /// Gives a centred rectangle of half the width and height. For (0,0,100,60) it gives
        /// (25,15,50,30), whose corners lie on the diamond's edges.
        /// </summary>
        private RectangleF GetInnerRect(RectangleF rectangle)
        {
            float x = rectangle.X + rectangle.Width / 4;
            float y = rectangle.Y + rectangle.Height / 4;
            RectangleF rect = new RectangleF(x, y, rectangle.Width / 2, rectangle.Height / 2);
            return rect;
        }

    }
}
