/*
 * Drawing sink with BeginPath, glyph runs, ellipses, dash patterns, and rectangles that are
 * filled, stroked, gradient-filled or gradient-clipped. ApplyState takes a tdk state and IsClipped
 * reports clipping. Every method except BeginPath, ApplyState and IsClipped takes a trailing bool
 * flag.
 */
using System.Drawing;

internal interface IGraphicsSink
{
    void BeginPath();

    void DrawGlyphs(char[] chars, int[] glyphIds, int[] advances, bool flag);

    void DrawImageBounds(RectangleF bounds, PointF start, PointF end, bool flag);

    void SetDashPattern(float[] pattern, bool flag);

    void FillGradientRect(RectangleF bounds, PointF start, PointF end, bool flag);

    void FillRect(RectangleF bounds, bool flag);

    void StrokeRect(RectangleF bounds, bool flag);

    void DrawEllipse(RectangleF bounds, float radiusX, float radiusY, bool flag);

    void ClipGradientRect(RectangleF bounds, PointF start, PointF end, bool flag);

    void ApplyState(tdk state);

    bool IsClipped();
}
