/// <summary>
/// Models a four-point quadrilateral chart shape as a GDI+ path that can be styled, outlined on a
/// render context and hit-tested with an even-odd ray-casting test. The path is owned by each
/// PathShape2 and is released through the Dispose pattern. BufferedStreamWriter2 collects written
/// bytes in an in-memory stream and emits them as a single record or as named content.
/// ValueSelectors forwards to a source object's primary or secondary defaults.
/// </summary>
internal sealed class PathShape2 : System.IDisposable {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool disposed;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private static byte[] pathTypes = new byte[]{0, 1, 1, 1};
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public static readonly PathShape2 Empty = new PathShape2();

    protected PathShape2() {
    }
    public PathShape2(System.Drawing.PointF c, System.Drawing.PointF e, System.Drawing.PointF g, System.Drawing.PointF i,
        bool o) {
        // The array is cloned so that setting the close flag never alters the shared static array.
        byte[] v = (byte[])pathTypes.Clone();
        if (o) {
            // Adds the close-subpath flag to the last point's type.
            v[3] |= 128;
        }

        System.Drawing.PointF[] x = new System.Drawing.PointF[] { c, e, g, i };
        path = new System.Drawing.Drawing2D.GraphicsPath(x, v);
    }

    ~PathShape2() {
        DisposeCore(false);
    }
    public void Dispose() {
        DisposeCore(true);
        System.GC.SuppressFinalize(this);
    }
    /// <summary>
    /// The path is disposed only when called from Dispose; the finalizer just sets the flag. Once
    /// disposed is true, later calls do nothing.
    /// </summary>
    protected void DisposeCore(bool c) {
        if (!disposed) {
            if (c) {
                path.Dispose();
            }

            disposed = true;
        }
    }
    /// <summary>
    /// Returns without drawing for a null element, an empty path or a hidden element.
    /// </summary>
    public void Draw(RenderContext c, LinePen e, System.Drawing.Brush g, ChartElement3 i, float o) {
        if (i == null || path.PointCount == 0) {
            return;
        }

        if (PieChartRenderer.IsElementHidden(i)) {
            return;
        }

        if ((int)i.GetLineFormat().GetStyle() != 0) {
            i.GetLineFormat().ApplyToPath(path, o);
        }

        if (i.GetFillFormat().HasBorder()) {
            // The border joins the first four points and returns to the first, so the outline is
            // closed whether or not the close flag was set.
            System.Drawing.PointF[] v = path.PathPoints;
            if (v.Length >= 4) {
                using(LinePen x = i.GetFillFormat().CreatePen(path)) {
                    c.DrawLine(x, v[0], v[1]);
                    c.DrawLine(x, v[1], v[2]);
                    c.DrawLine(x, v[2], v[3]);
                    c.DrawLine(x, v[3], v[0]);
                }
            }
        }
    }
    public bool Contains(System.Drawing.PointF c) {
        int g = path.PointCount;
        // PathPoints is read only when the path has points.
        System.Drawing.PointF[] e = g == 0 ? new System.Drawing.PointF[0] : path.PathPoints;
        if (g == 0 || e.Length == 0) {
            return false;
        }

        return IsPointInPolygon(c, e);
    }
    /// <summary>
    /// Counts the edges that cross a vertical ray from the point toward larger Y; an odd count
    /// means inside. For the square (0,0),(2,0),(2,2),(0,2) and the point (1,1), only the top edge
    /// crosses above, giving 1, so the point is inside.
    /// </summary>
    public static bool IsPointInPolygon(System.Drawing.PointF c, System.Drawing.PointF[] e) {
        int g = 0;
        for (int i = 1; i < e.Length; i++) {
            if (CrossesEdge(c, e[i], e[i - 1])) {
                g++;
            }
        }

        // Checks the closing edge; the array must hold at least one point.
        if (CrossesEdge(c, e[e.Length - 1], e[0])) {
            g++;
        }

        return g % 2 != 0;
    }
    private static bool CrossesEdge(System.Drawing.PointF c, System.Drawing.PointF e, System.Drawing.PointF g) {
        float i = g.X;
        float o = g.Y;
        float v = e.X;
        float x = e.Y;
        // The division is reached only when the edge straddles c.X, so i minus v is never zero
        // there.
        return (i < c.X && v >= c.X || i >= c.X && v < c.X) && (o - x) / (i - v) * (c.X - v) + x > c.Y;
    }
}

internal sealed class BufferedStreamWriter2 : StreamWrapperBase {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly System.IO.MemoryStream buffer = new System.IO.MemoryStream();
    public BufferedStreamWriter2(System.IO.Stream c) : base(c) {
    }
    public BufferedStreamWriter2(System.IO.Stream c, int e, bool g) : base(c, e, g) {
    }
    protected override void FlushBuffer() {
        // The whole buffer is written as one record.
        this.WriteRecord(49, buffer.ToArray());
    }
    public override void WriteTo(WritableContent c) {
        c.WriteToStreamAs(buffer, StringTable.GetString(-301979465));
    }
    public override void WriteTo(BinaryObject c) {
        c.WriteToStreamAs(buffer, StringTable.GetString(-301979465));
    }
    public override System.IO.Stream GetStream() {
        return buffer;
    }
}
internal sealed class ValueSelectors {
    public ValueSelectors() {
    }
    public static ConfigDefaults GetPrimary(DataSource c) {
        return c.GetPrimaryDefaults();
    }
    public static ConfigDefaults GetSecondary(DataSource c) {
        return c.GetSecondaryDefaults();
    }
    public static ConfigDefaults GetPrimary(CellReference2 c) {
        return c.GetDefaults();
    }
}
