/// <summary>
/// Drawing target contract that takes System.Drawing geometry. Glyphs come with separate int arrays
/// for x and y positions. Arcs, chords and pies take bounds plus start and end points, ellipses
/// take bounds and two radii, and dashes take a float pattern. Every drawing method here also
/// carries a fill flag. The contract also sets a qsn brush, flushes, and reports clipping.
/// </summary>
internal interface IGraphicsSink
{
    void Flush();
    void DrawGlyphs(char[] glyphs, int[] xPositions, int[] yPositions, bool fill);
    void DrawArc(System.Drawing.RectangleF bounds, System.Drawing.PointF start, System.Drawing.PointF end, bool fill);
    void DrawDashes(float[] pattern, bool fill);
    void DrawChord(System.Drawing.RectangleF bounds, System.Drawing.PointF start, System.Drawing.PointF end, bool fill);
    void FillRect(System.Drawing.RectangleF rect, bool fill);
    void StrokeRect(System.Drawing.RectangleF rect, bool fill);
    void DrawEllipse(System.Drawing.RectangleF bounds, float radiusX, float radiusY, bool fill);
    void DrawPie(System.Drawing.RectangleF bounds, System.Drawing.PointF start, System.Drawing.PointF end, bool fill);
    void SetBrush(qsn brush);
    bool IsClipped();
}
