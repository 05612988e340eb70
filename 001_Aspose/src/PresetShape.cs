/// <summary>
/// Draws one preset shape from static geometry tables laid out in a 21600 by 21600 unit space.
/// DrawShape takes the frame's bounds, saves the graphics state and turns on antialiasing, and
/// replaces the four adjustment values with any the frame supplies. It then builds the geometry and
/// hands it, with values from the frame's handles, to a renderer of kind AccentCallout1, which is
/// rotated and then draws into the bounds. The state saved first is restored last, so the smoothing
/// change does not carry into later drawing.
/// </summary>
internal sealed class PresetShape : ShapeBase
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private static readonly System.Drawing.Point[] vertices = { new System.Drawing.Point(0, 0), new System.Drawing.Point(21600, 0), new System.Drawing.Point(21600, 21600), new System.Drawing.Point(0, 21600), new System.Drawing.Point(0, 0), new System.Drawing.Point(-2147483648, -2147483647), new System.Drawing.Point(-2147483646, -2147483645), new System.Drawing.Point(-2147483646, 0), new System.Drawing.Point(-2147483646, 21600) };
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private static readonly ushort[] segments = { 4, 24576, 32784, 1, 43520, 32768, 1, 43520, 32803 };
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private static readonly System.Drawing.Point[] connectionSites = { new System.Drawing.Point(10800, 0), new System.Drawing.Point(0, 10800), new System.Drawing.Point(10800, 21600), new System.Drawing.Point(21600, 10800), new System.Drawing.Point(-2147483648, -2147483647) };
    /// <summary>
    /// The first four entries carry 327 to 330, the same ids DrawShape reads adjustment values for.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private static readonly PathCommand3[] formulas = { new PathCommand3((ushort)0x2000, (ushort)327, (short)0, (short)0), new PathCommand3((ushort)0x2000, (ushort)328, (short)0, (short)0), new PathCommand3((ushort)0x2000, (ushort)329, (short)0, (short)0), new PathCommand3((ushort)0x2000, (ushort)330, (short)0, (short)0), new PathCommand3((ushort)0x2000, (ushort)331, (short)0, (short)0), new PathCommand3((ushort)0x2000, (ushort)332, (short)0, (short)0), new PathCommand3((ushort)0x2000, (ushort)333, (short)0, (short)0), new PathCommand3((ushort)0x2000, (ushort)334, (short)0, (short)0) };
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private static readonly PointPair[] textRects = { new PointPair(0, 0, 21600, 21600) };
    /// <summary>
    /// Same defaults as the locals in DrawShape. Once the frame supplies adjustments this array is
    /// replaced, and the new values stay for later calls.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private int[] adjustValues = { -8280, 24300, -1800, 4050 };

    internal PresetShape(RenderContext context, float x, float y, ShapeRenderer2 shape)
        : base(context, x, y, shape)
    {
    }

    internal override void DrawShape()
    {
        // Float bounds are truncated, so a left of 10.7 draws at 10.
        int left = (int)this.buci.GetLeft();
        int top = (int)this.buci.GetTop();
        int width = (int)this.buci.GetWidth();
        int height = (int)this.buci.GetHeight();
        var bounds = new System.Drawing.RectangleF(left, top, width, height);
        System.Drawing.Drawing2D.GraphicsState state = this.buce.Save();
        this.buce.ApplySmoothing(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
        var adjustments = this.buci.GetFrame().buyr;
        int adjust1 = -8280, adjust2 = 24300, adjust3 = -1800, adjust4 = 4050;

        // Each value takes the row of a pair whose column matches its id, the last such pair
        // winning, and keeps its default otherwise. For example, a list holding only column 328
        // with row 20000 yields {-8280, 20000, -1800, 4050}.
        if (this.buci.GetFrame().buyr.Count > 0)
        {
            foreach (IndexPair2 pair in adjustments)
            {
                if (pair.GetColumn() == 327)
                    adjust1 = System.Convert.ToInt32(pair.GetRow());

                if (pair.GetColumn() == 328)
                    adjust2 = System.Convert.ToInt32(pair.GetRow());

                if (pair.GetColumn() == 329)
                    adjust3 = System.Convert.ToInt32(pair.GetRow());

                if (pair.GetColumn() == 330)
                    adjust4 = System.Convert.ToInt32(pair.GetRow());
            }
            this.adjustValues = new int[] { adjust1, adjust2, adjust3, adjust4 };
        }

        ShapeGeometry2 geometry = new ShapeGeometry2(vertices, segments, formulas, this.adjustValues, textRects, 21600, 21600, int.MinValue, int.MinValue, connectionSites);

        // When aqme() is true, the left handle is given Color.White through aqma before the
        // renderer reads aqmc() from it.
        if (this.buci.GetLeftHandle().aqme() == true)
            this.buci.GetLeftHandle().aqma(System.Drawing.Color.White);

        ShapeRenderer3 renderer = new ShapeRenderer3(ShapeKind4.AccentCallout1, left, top, width, height, this.buci.GetRightHandle().berc(), this.buci.GetRightHandle().berj(), this.buci.GetLeftHandle().aqmc(), geometry);

        renderer.kzo((float)this.buci.GetRotation());
        renderer.kzo(this.buce, this.buci, bounds);
        this.lef();
        this.buce.RestoreState(state);
    }
}
