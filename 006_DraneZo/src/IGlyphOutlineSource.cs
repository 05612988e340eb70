/// <summary>
/// Serves glyph geometry addressed by an int glyph index: paths, outlines, shapes, bounds, origin,
/// matrix, advance and a boolean flag. Origin, matrix and flag can also be set. GetAdvanceTable and
/// GetWidthTable take a start, a count and a caller-supplied buffer, and return an array. Whole-set
/// queries give total bounds, a combined path, clip bounds and the path at an x, y point, while
/// GetGlyphCount reports the number of glyphs.
/// </summary>
internal interface IGlyphOutlineSource {
    System.Drawing.Drawing2D.GraphicsPath GetGlyphPath(int glyphIndex);
    System.Drawing.Drawing2D.GraphicsPath GetGlyphOutline(int glyphIndex);
    System.Drawing.RectangleF GetGlyphBounds(int glyphIndex);
    IMatrix GetMetrics();
    int GetAdvance(int glyphIndex);
    int[] GetAdvanceTable(int start, int count, int[] buffer);
    System.Drawing.PointF GetGlyphOrigin(int glyphIndex);
    float[] GetWidthTable(int start, int count, float[] buffer);
    System.Drawing.Drawing2D.Matrix GetGlyphMatrix(int glyphIndex);
    System.Drawing.Drawing2D.GraphicsPath GetGlyphShape(int glyphIndex);
    System.Drawing.RectangleF GetTotalBounds();
    void SetGlyphOrigin(int glyphIndex, System.Drawing.PointF origin);
    void SetGlyphMatrix(int glyphIndex, System.Drawing.Drawing2D.Matrix matrix);
    void SetGlyphFlag(int glyphIndex, bool flag);
    bool GetGlyphFlag(int glyphIndex);
    int GetGlyphCount();
    System.Drawing.Drawing2D.GraphicsPath GetCombinedPath();
    System.Drawing.Drawing2D.GraphicsPath GetPathAt(float x, float y);
    System.Drawing.RectangleF GetClipBounds();
    System.Drawing.RectangleF GetBoundsFor(dcm source);
}
