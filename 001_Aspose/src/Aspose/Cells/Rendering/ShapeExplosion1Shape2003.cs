/*
 * Outlines a jagged starburst as one closed 24-point polygon whose corners are fixed fractions of
 * the given rectangle. Because of this, the figure stretches with any width and height and reads
 * no adjust values. The points alternate between tips near the rectangle's edge and corners
 * farther inside, and the extreme points touch all four sides, so the starburst fills the
 * rectangle's bounds.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// This type is intended to be used internally by Aspose components and third-party components.
    /// Any API at any time may be changed or removed.
    /// </summary>
    internal class ShapeExplosion1Shape2003 : BaseShape
    {
        internal ShapeExplosion1Shape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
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
            PointF[] ps = new PointF[24];
            // Each point is x + fx*width, y + fy*height. For a 200 by 100 rectangle at (10, 20),
            // ps[4] lands at (144.34, 20) on the top edge.
            ps[0] = new PointF(x + 0.0150f * width, y + 0.1050f * height);
            ps[1] = new PointF(x + 0.3369f * width, y + 0.2916f * height);
            ps[2] = new PointF(x + 0.3841f * width, y + 0.1050f * height);
            ps[3] = new PointF(x + 0.5000f * width, y + 0.2682f * height);
            ps[4] = new PointF(x + 0.6717f * width, y + 0.0000f * height);
            ps[5] = new PointF(x + 0.6545f * width, y + 0.2478f * height);
            ps[6] = new PointF(x + 0.8519f * width, y + 0.2070f * height);
            ps[7] = new PointF(x + 0.7725f * width, y + 0.3382f * height);
            ps[8] = new PointF(x + 0.9742f * width, y + 0.3761f * height);
            ps[9] = new PointF(x + 0.8155f * width, y + 0.4840f * height);
            ps[10] = new PointF(x + 1.0000f * width, y + 0.6152f * height);
            ps[11] = new PointF(x + 0.7790f * width, y + 0.6006f * height);
            ps[12] = new PointF(x + 0.8412f * width, y + 0.8367f * height);
            ps[13] = new PointF(x + 0.6502f * width, y + 0.6706f * height);
            ps[14] = new PointF(x + 0.6137f * width, y + 0.9155f * height);
            ps[15] = new PointF(x + 0.4871f * width, y + 0.6910f * height);
            ps[16] = new PointF(x + 0.3927f * width, y + 1.0000f * height);
            ps[17] = new PointF(x + 0.3562f * width, y + 0.7201f * height);
            ps[18] = new PointF(x + 0.2210f * width, y + 0.8192f * height);
            ps[19] = new PointF(x + 0.2618f * width, y + 0.6443f * height);
            ps[20] = new PointF(x + 0.0064f * width, y + 0.6764f * height);
            ps[21] = new PointF(x + 0.1695f * width, y + 0.5481f * height);
            ps[22] = new PointF(x + 0.0000f * width, y + 0.3994f * height);
            ps[23] = new PointF(x + 0.2124f * width, y + 0.3557f * height);

            GraphicsPath flowchartPath = new GraphicsPath();
            // AddPolygon closes the figure, so ps[23] is joined back to ps[0] without an extra
            // point.
            flowchartPath.AddPolygon(ps);
            return flowchartPath;
        }

    }
}
