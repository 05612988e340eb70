/// <summary>
/// A CustomLineCap that also keeps the fill and stroke paths it was built from, because the base
/// class offers no way to read them back.
/// </summary>
internal sealed class PathLineCap : System.Drawing.Drawing2D.CustomLineCap {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private System.Drawing.Drawing2D.GraphicsPath startCapPath;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private System.Drawing.Drawing2D.GraphicsPath endCapPath;

    public PathLineCap(System.Drawing.Drawing2D.GraphicsPath fillPath, System.Drawing.Drawing2D.GraphicsPath strokePath, System.Drawing.Drawing2D.LineCap baseCap, float baseInset) : base(fillPath, strokePath, baseCap, baseInset) {
        // The fill path is kept as startCapPath and the stroke path as endCapPath; a null argument
        // leaves its field null.
        if (fillPath != null) {
            startCapPath = fillPath;
        }

        if (strokePath != null) {
            endCapPath = strokePath;
        }
    }

    /// <summary>
    /// The shorter constructors default the inset to 0 and the base cap to LineCap.Flat.
    /// </summary>
    public PathLineCap(System.Drawing.Drawing2D.GraphicsPath fillPath, System.Drawing.Drawing2D.GraphicsPath strokePath, System.Drawing.Drawing2D.LineCap baseCap) : this(fillPath, strokePath, baseCap, 0f) {
    }

    public PathLineCap(System.Drawing.Drawing2D.GraphicsPath fillPath, System.Drawing.Drawing2D.GraphicsPath strokePath) : this(fillPath, strokePath, System.Drawing.Drawing2D.LineCap.Flat) {
    }

    public System.Drawing.Drawing2D.GraphicsPath GetStartCapPath() {
        return startCapPath;
    }

    public System.Drawing.Drawing2D.GraphicsPath GetEndCapPath() {
        return endCapPath;
    }

    /// <summary>
    /// Only the base is disposed here, so the stored paths stay with whoever created them.
    /// </summary>
    protected override void Dispose(bool disposing) {
        base.Dispose(disposing);
    }
}
