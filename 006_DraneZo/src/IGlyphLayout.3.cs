/// <summary>
/// Layout contract over indexed glyphs in System.Drawing float geometry. The origin can be read,
/// set, or shifted by Translate, and advances come as a whole float array or one index at a time.
/// Per-glyph and per-range GraphicsPath builders sit beside whole-layout bounds and ink bounds,
/// start and end points, per-index visibility and cluster, a count, and GetCharIndex, which maps
/// two ints to one.
/// </summary>
internal interface IGlyphLayout
{
    System.Drawing.PointF GetOrigin();
    float[] GetAdvances();
    sne GetGlyph(int p0);
    System.Drawing.Drawing2D.GraphicsPath GetGlyphPath(int p0);
    System.Drawing.RectangleF GetBounds();
    System.Drawing.RectangleF GetInkBounds();
    System.Drawing.Drawing2D.GraphicsPath GetPath();
    System.Drawing.PointF GetStartPoint();
    System.Drawing.PointF GetEndPoint();
    void SetOrigin(System.Drawing.PointF p0);
    void Translate(float p0, float p1, bool p2);
    bool IsVisible(int p0);
    rzw GetRun();
    float GetAdvance(int p0);
    System.Drawing.Drawing2D.GraphicsPath GetRangePath(int p0, int p1);
    int GetCluster(int p0);
    int GetCount();
    int GetCharIndex(int p0, int p1);
}
