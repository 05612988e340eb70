/// <summary>
/// Drawing target for glyph runs, images, polygons, paths, rectangles, ellipses and curves. Every
/// draw call, including FillRectangle, takes a bool stroke as its last argument. The clip is set
/// from font metrics and tested with HasClip, and Flush takes no arguments.
/// </summary>
internal interface IDrawContext {
    void Flush();
    void DrawGlyphs(char[] glyphs, int[] positions, int[] widths, bool stroke);
    void DrawImage(System.Drawing.RectangleF bounds, System.Drawing.PointF start, System.Drawing.PointF end, bool stroke);
    void DrawPolygon(float[] points, bool stroke);
    void DrawPath(System.Drawing.RectangleF bounds, System.Drawing.PointF start, System.Drawing.PointF end, bool stroke);
    void FillRectangle(System.Drawing.RectangleF bounds, bool stroke);
    void DrawRectangle(System.Drawing.RectangleF bounds, bool stroke);
    void DrawEllipse(System.Drawing.RectangleF bounds, float radiusX, float radiusY, bool stroke);
    void DrawCurve(System.Drawing.RectangleF bounds, System.Drawing.PointF start, System.Drawing.PointF end, bool stroke);
    void SetClip(FontMetrics metrics);
    bool HasClip();
}
