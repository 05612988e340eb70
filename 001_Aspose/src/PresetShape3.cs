/// <summary>
/// Draws one preset shape from static geometry tables and a single adjustment value. Render takes
/// that value from the frame's first buyr entry, or uses 1800 when there is none. It then builds a
/// ShapeGeometry2 from the tables and hands it to a ShapeRenderer3 sized to the shape's integer
/// bounds. The graphics state is saved before antialiasing is switched on and restored after
/// drawing, so the smoothing change stays local to this shape.
/// </summary>
internal sealed class PresetShape3 : ShapeBase
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private int[] adjustValues = new int[1] { 1800 };

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private static readonly System.Drawing.Point[] vertices = new System.Drawing.Point[17]
    {
        new System.Drawing.Point(0, 0),
        new System.Drawing.Point(10800, 0),
        new System.Drawing.Point(21600, -2147483645),
        new System.Drawing.Point(21600, -2147483647),
        new System.Drawing.Point(21600, -2147483646),
        new System.Drawing.Point(21600, -2147483644),
        new System.Drawing.Point(10800, 21600),
        new System.Drawing.Point(0, 21600),
        new System.Drawing.Point(0, 0),
        new System.Drawing.Point(0, 0),
        new System.Drawing.Point(10800, 0),
        new System.Drawing.Point(21600, -2147483645),
        new System.Drawing.Point(21600, -2147483647),
        new System.Drawing.Point(21600, -2147483646),
        new System.Drawing.Point(21600, -2147483644),
        new System.Drawing.Point(10800, 21600),
        new System.Drawing.Point(0, 21600)
    };

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private static readonly ushort[] segmentInfo = new ushort[]
    {
        8193,
        1,
        8193,
        1,
        24576,
        32788,
        8193,
        1,
        8193,
        32768
    };

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private static readonly System.Drawing.Point[] connectionPoints = new System.Drawing.Point[3]
    {
        new System.Drawing.Point(0, 0),
        new System.Drawing.Point(0, 21600),
        new System.Drawing.Point(21600, 10800)
    };

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private static readonly PathCommand3[] pathCommands = new PathCommand3[5]
    {
        new PathCommand3(8193, 327, 1, 2),
        new PathCommand3(8192, 327, 0, 0),
        new PathCommand3(32768, 21600, 0, 327),
        new PathCommand3(8192, 1024, 0, 0),
        new PathCommand3(32768, 21600, 0, 1024)
    };

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private static readonly PointPair[] textRectangles = new PointPair[1] { new PointPair(new System.Drawing.Point(0, -2147483645), new System.Drawing.Point(15150, -2147483644)) };

    internal PresetShape3(RenderContext context, float offsetX, float offsetY, ShapeRenderer2 shape)
        : base(context, offsetX, offsetY, shape)
    {
    }

    internal override void Render()
    {
        // The bounds are truncated to integers and used both for the clip rectangle and for the
        // renderer.
        int left = (int)buci.GetLeft();
        int top = (int)buci.GetTop();
        int width = (int)buci.GetWidth();
        int height = (int)buci.GetHeight();
        System.Drawing.RectangleF clip = new System.Drawing.RectangleF(left, top, width, height);
        System.Drawing.Drawing2D.GraphicsState graphicsState = buce.Save();
        buce.ApplySmoothing(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
        int adjustValue = 0;
        if (buci.GetFrame().buyr.Count > 0)
        {
            // The row value of the first buyr entry becomes the adjustment, converted with
            // Convert.ToInt32.
            adjustValue = System.Convert.ToInt32(((IndexPair2)buci.GetFrame().buyr[0]).GetRow());
            adjustValues = new int[1] { adjustValue };
        }
        else
        {
            adjustValues = new int[1] { 1800 };
        }
        ShapeGeometry2 geometry = new ShapeGeometry2(vertices, segmentInfo, pathCommands, adjustValues, textRectangles, 21600, 21600, -2147483648, -2147483648, connectionPoints);
        // When aqme reports true on the left handle, its color is set to white before its aqmc
        // value is read for the renderer.
        if (buci.GetLeftHandle().aqme())
        {
            buci.GetLeftHandle().aqma(System.Drawing.Color.White);
        }
        ShapeRenderer3 renderer = new ShapeRenderer3(ShapeKind4.dtpp, left, top, width, height, buci.GetRightHandle().berc(), buci.GetRightHandle().berj(), buci.GetLeftHandle().aqmc(), geometry);
        // Rotation is applied before the draw call that receives the graphics surface and the
        // clip.
        renderer.kzo(buci.GetRotation());
        renderer.kzo(buce, buci, clip);
        base.lef();
        buce.RestoreState(graphicsState);
    }
}
