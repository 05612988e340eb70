/// <summary>
/// Per-glyph layout contract addressed by index. Each glyph has a path, outline, clip, bounds,
/// origin, matrix and visibility, and origin, matrix and visibility can be set. The whole layout
/// reports total and layout bounds, outline paths and the glyph count.
/// </summary>
internal interface IGlyphLayout
{
    global::System.Drawing.Drawing2D.GraphicsPath GetGlyphPath(int index);
    global::System.Drawing.Drawing2D.GraphicsPath GetGlyphOutline(int index);
    global::System.Drawing.RectangleF GetGlyphBounds(int index);
    global::IMatrixLike GetMetrics();
    int GetGlyphIndex(int index);
    /// <summary>
    /// MapGlyphIndices and MapGlyphWidths each take a start, a count and an array, and return an
    /// array of the same element type.
    /// </summary>
    int[] MapGlyphIndices(int start, int count, int[] indices);
    global::System.Drawing.PointF GetGlyphOrigin(int index);
    float[] MapGlyphWidths(int start, int count, float[] widths);
    global::System.Drawing.Drawing2D.Matrix GetGlyphMatrix(int index);
    global::System.Drawing.Drawing2D.GraphicsPath GetGlyphClip(int index);
    global::System.Drawing.RectangleF GetTotalBounds();
    void SetGlyphOrigin(int index, global::System.Drawing.PointF origin);
    void SetGlyphMatrix(int index, global::System.Drawing.Drawing2D.Matrix matrix);
    void SetGlyphVisible(int index, bool visible);
    bool IsGlyphVisible(int index);
    int GetGlyphCount();
    global::System.Drawing.Drawing2D.GraphicsPath GetOutlinePath();
    global::System.Drawing.Drawing2D.GraphicsPath GetOutlineAt(float x, float y);
    global::System.Drawing.RectangleF GetLayoutBounds();
    global::System.Drawing.RectangleF GetBoundsFor(global::gyf item);
}
