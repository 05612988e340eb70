using System.Drawing;
using System.Drawing.Drawing2D;


namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Rhomb shape class. Use Graphics instance to draw this shape.
    /// </summary>
    internal class FlowchartDecisionShape2003 : BaseShape
    {
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="x">Left X position of this shape.</param>
        /// <param name="y">Top Y position of this shape.</param>
        /// <param name="shape">Shape attribute instance.</param>
        internal FlowchartDecisionShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {
        }

        /// <summary>
        /// Generate rounded graph.
        /// </summary>
        /// <param name="rectangle"></param>
        /// <returns></returns>
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            GraphicsPath path = new GraphicsPath();
            PointF[] points = new PointF[4];
            // The outline uses only the rectangle's width and height and ignores rectangle.X and
            // rectangle.Y, so the shape is placed by _offsetX and _offsetY alone. Vertices run
            // clockwise from the top-centre point, at the midpoint of each edge of the bounds.
            points[0] = new PointF(rectangle.Width / 2 + _offsetX, _offsetY);
            points[1] = new PointF(rectangle.Width + _offsetX, rectangle.Height / 2 + _offsetY);
            points[2] = new PointF(rectangle.Width / 2 + _offsetX, rectangle.Height + _offsetY);
            points[3] = new PointF(_offsetX, rectangle.Height / 2 + _offsetY);

            path.AddLine(points[0], points[1]);
            path.AddLine(points[1], points[2]);
            path.AddLine(points[2], points[3]);
            path.AddLine(points[3], points[0]);
            // Closing the figure joins the last segment to the first as a proper corner, so the
            // outline has no open end when it is stroked.
            path.CloseFigure();

            return path;
        }

        /// <summary>
        /// Draws the text inside the inner cell of this shape.
        /// </summary>
        /// <param name="rectText">Outer cell rectangel.</param>
        internal override void DrawText(RectangleF rectText)
        {
            rectText = GetInnerRect(rectText);
            base.DrawText(rectText);
        }

        /// <summary>
        /// Create a inner cell for the text drawing.
        /// </summary>
        /// <param name="rectangle">Outer cell rectangel.</param>
        /// <returns>Inner cell rectangle.</returns>
        private RectangleF GetInnerRect(RectangleF rectangle)
        {
            // A diamond's largest inscribed rectangle with the same proportions is half its size;
            // for a 200 by 100 box the text area is 100 by 50 at offset (50, 25).
            float x = rectangle.X + rectangle.Width / 4;
            float y = rectangle.Y + rectangle.Height / 4;
            RectangleF rect = new RectangleF(x, y, rectangle.Width / 2, rectangle.Height / 2);
            return rect;
        }
    }
}
