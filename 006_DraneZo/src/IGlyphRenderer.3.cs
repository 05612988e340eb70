/*
 * Drawing sink for glyph runs, System.Drawing shapes and ColorSpace2 images. Every draw method
 * except DrawImage takes a bool fill flag. IsRendering reports a bool state, and Flush takes no
 * arguments.
 */
using System.Drawing;

internal interface IGlyphRenderer
{
    void Flush();

    /// <summary>
    /// Glyphs arrive as three separate arrays: chars, int codes and int widths.
    /// </summary>
    void DrawGlyphs(char[] chars, int[] codes, int[] widths, bool fill);

    /// <summary>
    /// DrawBand, DrawSpan and DrawRange share one signature: a rectangle, a start point, an end
    /// point and the fill flag.
    /// </summary>
    void DrawBand(RectangleF rect, PointF start, PointF end, bool fill);

    void DrawPolygon(float[] points, bool fill);

    void DrawSpan(RectangleF rect, PointF start, PointF end, bool fill);

    void DrawRect(RectangleF rect, bool fill);

    void FillRect(RectangleF rect, bool fill);

    /// <summary>
    /// Rounded rectangles take separate x and y corner radii.
    /// </summary>
    void DrawRoundRect(RectangleF rect, float radiusX, float radiusY, bool fill);

    void DrawRange(RectangleF rect, PointF start, PointF end, bool fill);

    void DrawImage(ColorSpace2 image);

    bool IsRendering();
}
