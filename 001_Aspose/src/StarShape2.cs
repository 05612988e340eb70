/*
 * Builds the outline of a closed 28-vertex polygon whose vertices are fixed fractions of the
 * bounding rectangle's width and height, so the shape scales to any rectangle without keeping its
 * aspect ratio.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class StarShape2 : ShapeBase
{
    /// <summary>
    /// All arguments pass straight to ShapeBase; the shape keeps no state of its own.
    /// </summary>
    internal StarShape2(RenderContext c, float e, float g, ShapeRenderer2 i) : base(c, e, g, (ShapeObject)i)
    {
    }

    /// <summary>
    /// GraphicsPath is disposable, so the caller owns the returned path.
    /// </summary>
    internal override GraphicsPath BuildPath(RectangleF c)
    {
        PointF[] array = default(PointF[]);
        float x = c.X;
        float y = c.Y;
        float width = c.Width;
        float height = c.Height;
        // For rectangle (10, 20, 100, 50), vertex 0 lands at (10 + 5.57, 20 + 19.16) = (15.57,
        // 39.16).
        array = new PointF[28];
        array[0] = new PointF(x + 0.0557f * width, y + 0.3832f * height);
        array[1] = new PointF(x + 0.2516f * width, y + 0.3641f * height);
        array[2] = new PointF(x + 0.2103f * width, y + 0.1712f * height);
        array[3] = new PointF(x + 0.3979f * width, y + 0.2962f * height);
        array[4] = new PointF(x + 0.4516f * width, y + 0.0898f * height);
        array[5] = new PointF(x + 0.532f * width, y + 0.2038f * height);
        // This vertex touches the top edge; vertices 10, 22 and 26 touch the right, bottom and
        // left edges, so the polygon spans the full rectangle.
        array[6] = new PointF(x + 0.6866f * width, y + 0 * height);
        array[7] = new PointF(x + 0.6742f * width, y + 0.269f * height);
        array[8] = new PointF(x + 0.8351f * width, y + 0.1495f * height);
        array[9] = new PointF(x + 0.7588f * width, y + 0.3044f * height);
        array[10] = new PointF(x + width, y + 0.3098f * height);
        array[11] = new PointF(x + 0.7876f * width, y + 0.4375f * height);
        array[12] = new PointF(x + 0.8474f * width, y + 0.5245f * height);
        array[13] = new PointF(x + 0.7588f * width, y + 0.5734f * height);
        array[14] = new PointF(x + 0.8742f * width, y + 0.7228f * height);
        array[15] = new PointF(x + 0.6784f * width, y + 0.6658f * height);
        array[16] = new PointF(x + 0.6928f * width, y + 0.8043f * height);
        array[17] = new PointF(x + 0.5649f * width, y + 0.7391f * height);
        array[18] = new PointF(x + 0.5402f * width, y + 0.875f * height);
        array[19] = new PointF(x + 0.4598f * width, y + 0.8043f * height);
        array[20] = new PointF(x + 0.4062f * width, y + 0.913f * height);
        array[21] = new PointF(x + 0.3505f * width, y + 0.8397f * height);
        array[22] = new PointF(x + 0.2287f * width, y + height);
        array[23] = new PointF(x + 0.2247f * width, y + 0.8451f * height);
        array[24] = new PointF(x + 0.0619f * width, y + 0.8261f * height);
        array[25] = new PointF(x + 0.1567f * width, y + 0.712f * height);
        array[26] = new PointF(x + 0 * width, y + 0.5978f * height);
        array[27] = new PointF(x + 0.1835f * width, y + 0.538f * height);
        GraphicsPath graphicsPath = new GraphicsPath();
        // AddPolygon closes the figure back to vertex 0, and GraphicsPath's default alternate fill
        // mode applies when the path is filled.
        graphicsPath.AddPolygon(array);
        return graphicsPath;
    }
}
