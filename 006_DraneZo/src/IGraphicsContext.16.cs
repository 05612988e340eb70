/*
 * A drawing surface for glyph runs, shapes and paths. Every shape method and DrawGlyphs takes a
 * bool fill flag, while DrawPath takes only PathData. HasContent reports a bool, and Reset takes
 * no arguments.
 */
using System.Drawing;

internal interface IGraphicsContext
{
    void Reset();
    void DrawGlyphs(char[] glyphs, int[] positions, int[] widths, bool fill);
    void DrawArc(RectangleF bounds, PointF start, PointF end, bool fill);
    /// <summary>
    /// Polygon points come as one flat float array rather than as point structs.
    /// </summary>
    void DrawPolygon(float[] points, bool fill);
    /// <summary>
    /// Arc, pie and chord share one signature: a bounding rectangle plus a start point and an end
    /// point.
    /// </summary>
    void DrawPie(RectangleF bounds, PointF start, PointF end, bool fill);
    void DrawRectangle(RectangleF bounds, bool fill);
    void DrawEllipse(RectangleF bounds, bool fill);
    void DrawRoundRectangle(RectangleF bounds, float radiusX, float radiusY, bool fill);
    void DrawChord(RectangleF bounds, PointF start, PointF end, bool fill);
    void DrawPath(PathData path);
    bool HasContent();
}
