/*
 * Builds a closed 24-vertex polygon from fixed fractions of the given bounds. Even indices are 12
 * outer tips and odd indices are inner notches, and one tip touches each edge of the bounds.
 * CreatePath also stores a box spanned by four inner vertices in pathBounds, which GetPathBounds
 * returns. Until CreatePath runs, that field holds the constructor's box from left, top and the
 * options' rectangle size.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;


internal sealed class StarShape5 : ShapeBase
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private RectangleF pathBounds;

    internal StarShape5(RenderContext context, float left, float top, ShapeOptions2 options) : base(context, left, top, (ShapeObject)options)
    {
        // This initial value is what GetPathBounds returns before the first CreatePath call.
        pathBounds = new RectangleF(left, top, options.GetRectangle().Width, options.GetRectangle().Height);
    }

    internal override GraphicsPath CreatePath(RectangleF bounds)
    {
        float x = bounds.X;
        float y = bounds.Y;
        float width = bounds.Width;
        float height = bounds.Height;
        PointF[] array = new PointF[24];
        array[0] = new PointF(x + 0.015f * width, y + 0.105f * height);
        array[1] = new PointF(x + 0.3369f * width, y + 0.2916f * height);
        array[2] = new PointF(x + 0.3841f * width, y + 0.105f * height);
        array[3] = new PointF(x + 0.5f * width, y + 0.2682f * height);
        array[4] = new PointF(x + 0.6717f * width, y + 0f * height);
        array[5] = new PointF(x + 0.6545f * width, y + 0.2478f * height);
        array[6] = new PointF(x + 0.8519f * width, y + 0.207f * height);
        array[7] = new PointF(x + 0.7725f * width, y + 0.3382f * height);
        array[8] = new PointF(x + 0.9742f * width, y + 0.3761f * height);
        array[9] = new PointF(x + 0.8155f * width, y + 0.484f * height);
        array[10] = new PointF(x + width, y + 0.6152f * height);
        array[11] = new PointF(x + 0.779f * width, y + 0.6006f * height);
        array[12] = new PointF(x + 0.8412f * width, y + 0.8367f * height);
        array[13] = new PointF(x + 0.6502f * width, y + 0.6706f * height);
        array[14] = new PointF(x + 0.6137f * width, y + 0.9155f * height);
        array[15] = new PointF(x + 0.4871f * width, y + 0.691f * height);
        array[16] = new PointF(x + 0.3927f * width, y + height);
        array[17] = new PointF(x + 0.3562f * width, y + 0.7201f * height);
        array[18] = new PointF(x + 0.221f * width, y + 0.8192f * height);
        array[19] = new PointF(x + 0.2618f * width, y + 0.6443f * height);
        array[20] = new PointF(x + 0.0064f * width, y + 0.6764f * height);
        array[21] = new PointF(x + 0.1695f * width, y + 0.5481f * height);
        array[22] = new PointF(x + 0f * width, y + 0.3994f * height);
        array[23] = new PointF(x + 0.2124f * width, y + 0.3557f * height);
        GraphicsPath graphicsPath = new GraphicsPath();
        graphicsPath.AddPolygon(array);
        // The box is spanned by inner vertices 23, 1, 7 and 19. For bounds (0, 0, 100, 100) it is
        // X 21.24, Y 29.16, width 77.25 - 21.24 = 56.01, and height 64.43 - 29.16 = 35.27.
        pathBounds = new RectangleF(array[23].X, array[1].Y, array[7].X - array[23].X, array[19].Y - array[1].Y);
        return graphicsPath;
    }

    /// <summary>
    /// Ignores its argument and returns the box from the most recent CreatePath, or the
    /// constructor's box if none has run.
    /// </summary>
    internal override RectangleF GetPathBounds(RectangleF bounds)
    {
        return pathBounds;
    }

    /// <summary>
    /// Returns the four tips that touch the bounds, ordered top, left, bottom, right; they match
    /// vertices 4, 22, 16 and 10 of CreatePath.
    /// </summary>
    internal static PointF[] GetAnchorPoints(RectangleF bounds)
    {
        float x = bounds.X;
        float y = bounds.Y;
        float width = bounds.Width;
        float height = bounds.Height;
        return new PointF[4]
        {
                new PointF(x + 0.6717f * width, y),
                new PointF(x, y + 0.3994f * height),
                new PointF(x + 0.3927f * width, y + height),
                new PointF(x + width, y + 0.6152f * height)
        };
    }
}
