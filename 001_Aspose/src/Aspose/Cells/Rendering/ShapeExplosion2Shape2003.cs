/*
 * Outlines a second, taller jagged starburst as one closed 28-point polygon whose corners are
 * fixed fractions of the given rectangle. Because of this, it scales with any width and height and
 * needs no adjust values. The points alternate between outer tips and inner corners. ps[26]
 * touches the left side, ps[10] the right side, ps[6] the top and ps[22] the bottom, so the
 * outline spans the whole rectangle.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// This type is intended to be used internally by Aspose components and third-party components.
    /// Any API at any time may be changed or removed.
    /// </summary>
    internal class ShapeExplosion2Shape2003 : BaseShape
    {
        internal ShapeExplosion2Shape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape) : base(g, x, y, shape)
        {
        }

        /// <summary>
        /// Coordinates come from the rectangle argument, not from the shape's own position.
        /// </summary>
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float x = rectangle.X;
            float y = rectangle.Y;
            float width = rectangle.Width;
            float height = rectangle.Height;
            //21600
            PointF[] ps = new PointF[28];
            // Each point is x + fx*width, y + fy*height. For a 200 by 100 rectangle at (10, 20),
            // ps[6] lands at (147.32, 20) on the top edge.
            ps[0] = new PointF(x + 0.0557f * width, y + 0.3832f * height);
            ps[1] = new PointF(x + 0.2516f * width, y + 0.3641f * height);
            ps[2] = new PointF(x + 0.2103f * width, y + 0.1712f * height);
            ps[3] = new PointF(x + 0.3979f * width, y + 0.2962f * height);
            ps[4] = new PointF(x + 0.4516f * width, y + 0.0898f * height);
            ps[5] = new PointF(x + 0.5320f * width, y + 0.2038f * height);
            ps[6] = new PointF(x + 0.6866f * width, y + 0.0000f * height);
            ps[7] = new PointF(x + 0.6742f * width, y + 0.2690f * height);
            ps[8] = new PointF(x + 0.8351f * width, y + 0.1495f * height);
            ps[9] = new PointF(x + 0.7588f * width, y + 0.3044f * height);
            ps[10] = new PointF(x + 1.0000f * width, y + 0.3098f * height);
            ps[11] = new PointF(x + 0.7876f * width, y + 0.4375f * height);
            ps[12] = new PointF(x + 0.8474f * width, y + 0.5245f * height);
            ps[13] = new PointF(x + 0.7588f * width, y + 0.5734f * height);
            ps[14] = new PointF(x + 0.8742f * width, y + 0.7228f * height);
            ps[15] = new PointF(x + 0.6784f * width, y + 0.6658f * height);
            ps[16] = new PointF(x + 0.6928f * width, y + 0.8043f * height);
            ps[17] = new PointF(x + 0.5649f * width, y + 0.7391f * height);
            ps[18] = new PointF(x + 0.5402f * width, y + 0.8750f * height);
            ps[19] = new PointF(x + 0.4598f * width, y + 0.8043f * height);
            ps[20] = new PointF(x + 0.4062f * width, y + 0.9130f * height);
            ps[21] = new PointF(x + 0.3505f * width, y + 0.8397f * height);
            ps[22] = new PointF(x + 0.2287f * width, y + 1.0000f * height);
            ps[23] = new PointF(x + 0.2247f * width, y + 0.8451f * height);
            ps[24] = new PointF(x + 0.0619f * width, y + 0.8261f * height);
            ps[25] = new PointF(x + 0.1567f * width, y + 0.7120f * height);
            ps[26] = new PointF(x + 0.0000f * width, y + 0.5978f * height);
            ps[27] = new PointF(x + 0.1835f * width, y + 0.5380f * height);

            GraphicsPath flowchartPath = new GraphicsPath();
            // AddPolygon closes the figure, so the last point, ps[27], is joined back to ps[0].
            flowchartPath.AddPolygon(ps);
            return flowchartPath;
        }
    }
}
