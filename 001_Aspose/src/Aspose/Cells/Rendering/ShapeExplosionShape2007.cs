/*
 * Draws an explosion shape as a fixed 24-point polygon scaled into a rectangle.
 * GenerateRoundedGraph also stores a text box spanned by four inner vertices, and TextRect returns
 * it. GetConnectionPoints returns the four vertices that touch the bounding rectangle.
 */
using Aspose.Cells.Drawing;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Draw Explosion Shape using DrawingML
    /// </summary>
    internal class ShapeExplosionShape2007 : BaseShape
    {
        /// <summary>
        /// Full-size box from the constructor until GenerateRoundedGraph replaces it with the inner
        /// box.
        /// </summary>
        private RectangleF mTextRect = new RectangleF();

        /// <summary>
        /// create graphics path for explosion shape.
        /// </summary>
        internal ShapeExplosionShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) : base(g, x, y, shape)
        {
            mTextRect = new RectangleF(x, y, shape.OriginalRect.Width, shape.OriginalRect.Height);
        }

        /// <summary>
        /// Generate the graphics path of the shape
        /// </summary>
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float x = rectangle.X;
            float y = rectangle.Y;
            float width = rectangle.Width;
            float height = rectangle.Height;
            // Fractions of the width and height; vertex 4 touches the top, 10 the right, 16 the
            // bottom and 22 the left.
            PointF[] points = new[]{
                new PointF(x+0.015f*width,y+0.105f*height),
                new PointF(x+0.3369f*width,y+0.2916f*height),
                new PointF(x+0.3841f*width,y+0.105f*height),
                new PointF(x+0.5f*width,y+0.2682f*height),
                new PointF(x+0.6717f*width,y+0f*height),
                new PointF(x+0.6545f*width,y+0.2478f*height),
                new PointF(x+0.8519f*width,y+0.207f*height),
                new PointF(x+0.7725f*width,y+0.3382f*height),
                new PointF(x+0.9742f*width,y+0.3761f*height),
                new PointF(x+0.8155f*width,y+0.484f*height),
                new PointF(x+1f*width,y+0.6152f*height),
                new PointF(x+0.779f*width,y+0.6006f*height),
                new PointF(x+0.8412f*width,y+0.8367f*height),
                new PointF(x+0.6502f*width,y+0.6706f*height),
                new PointF(x+0.6137f*width,y+0.9155f*height),
                new PointF(x+0.4871f*width,y+0.691f*height),
                new PointF(x+0.3927f*width,y+1f*height),
                new PointF(x+0.3562f*width,y+0.7201f*height),
                new PointF(x+0.221f*width,y+0.8192f*height),
                new PointF(x+0.2618f*width,y+0.6443f*height),
                new PointF(x+0.0064f*width,y+0.6764f*height),
                new PointF(x+0.1695f*width,y+0.5481f*height),
                new PointF(x+0f*width,y+0.3994f*height),
                new PointF(x+0.2124f*width,y+0.3557f*height)
            };
            GraphicsPath result = new GraphicsPath();
            result.AddPolygon(points);
            // The box spans from vertex 23's x to vertex 7's x and from vertex 1's y to vertex
            // 19's y; a 200×100 rect at the origin gives about (42.48, 29.16, 112.02, 35.27).
            mTextRect = new RectangleF(points[23].X, points[1].Y, points[7].X - points[23].X, points[19].Y - points[1].Y);
            return result;
        }

        /// <summary>
        /// Ignores the argument and returns the box from the latest GenerateRoundedGraph call, or
        /// the constructor's full-size box if none has run.
        /// </summary>
        internal override RectangleF TextRect(RectangleF rectText)
        {
            return mTextRect;
        }

        internal static PointF[] GetConnectionPoints(RectangleF r)
        {
            float x = r.X;
            float y = r.Y;
            float right = r.X + r.Width;
            float bottom = r.Y + r.Height;
            float middleX = x + r.Width / 2;
            float middleY = y + r.Height / 2;
            float width = r.Width;
            float height = r.Height;
            // Points run top, left, bottom, right, using the same four vertices that touch the
            // rectangle, so each point lies on an edge.
            PointF[] result = new PointF[4];
            result[0] = new PointF(x + 0.6717f * width, y);
            result[1] = new PointF(x, y + 0.3994f * height);
            result[2] = new PointF(x + 0.3927f * width, bottom);
            result[3] = new PointF(right, y + 0.6152f * height);
            return result;
        }
    }
}
