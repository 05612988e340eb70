/*
 * Per-glyph geometry source built on System.Drawing types. Outlines, clip paths, bounds, advances,
 * offsets, transforms and visibility are looked up by an int index. It also gives layout and total
 * bounds, a combined outline and font metrics.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal interface IGlyphSource2
{
    GraphicsPath GetOutline(int p0);
    GraphicsPath GetGlyphPath(int p0);
    RectangleF GetBounds(int p0);
    IFontMetrics GetMetrics();
    int GetAdvance(int p0);
    int[] GetAdvances(int p0, int p1, int[] p2);
    PointF GetOffset(int p0);
    float[] GetWidths(int p0, int p1, float[] p2);
    Matrix GetTransform(int p0);
    GraphicsPath GetClipPath(int p0);
    RectangleF GetLayoutBounds();
    /// <summary>
    /// Offset, transform and visibility each have a setter paired with a getter that takes the same
    /// int index.
    /// </summary>
    void SetOffset(int p0, PointF p1);
    void SetTransform(int p0, Matrix p1);
    void SetVisible(int p0, bool p1);
    bool IsVisible(int p0);
    int GetCount();
    GraphicsPath GetCombinedOutline();
    GraphicsPath GetOutlineAt(float p0, float p1);
    RectangleF GetTotalBounds();
    RectangleF GetBoundsFor(fdd p0);
}
