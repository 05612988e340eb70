/*
 * Drawing surface contract using System.Drawing geometry: clearing, glyph runs, text runs, lines,
 * polygons, ellipses and plain or gradient rectangles. Each Draw and Fill method except DrawText
 * takes a trailing boolean, and IsVisible3 reports a separate boolean state.
 */
using System.Drawing;

#pragma warning disable CS0660, CS0661, CS8631, CS8633, CS8765, CS9182, CS0282, CS0067, CS8981, CS0108, CS0109, CS8597, CS0114
internal interface IGraphicsCanvas {
    void Clear();
    void DrawGlyphs(char[] p0, int[] p1, int[] p2, bool p3);
    void DrawGradientRect(RectangleF p0, PointF p1, PointF p2, bool p3);
    void DrawPolygon(float[] p0, bool p1);
    void FillGradientRect(RectangleF p0, PointF p1, PointF p2, bool p3);
    void DrawRectangle(RectangleF p0, bool p1);
    void FillRectangle(RectangleF p0, bool p1);
    void DrawEllipse(RectangleF p0, float p1, float p2, bool p3);
    void DrawLine(RectangleF p0, PointF p1, PointF p2, bool p3);
    void DrawText(TextRun2 p0);
    bool IsVisible3();
}
