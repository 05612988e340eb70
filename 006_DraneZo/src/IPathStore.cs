/*
 * Indexed store of graphics paths. For each index it yields the path, outline, bounds, clip,
 * transform, visibility and point count. Points and values come out through caller-supplied
 * buffers that take a start index and a count. Store-wide queries give the count, total and clip
 * bounds, the current path, the text metrics, and a bounds measurement driven by options.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal interface IPathStore
{
    GraphicsPath GetPath(int index);
    GraphicsPath GetOutline(int index);
    RectangleF GetBounds(int index);
    ITextMetrics2 GetTextMetrics();
    int GetPointCount(int index);
    int[] GetIndices(int index, int count, int[] buffer);
    PointF GetPoint(int index);
    float[] GetValues(int index, int count, float[] buffer);
    Matrix GetTransform(int index);
    GraphicsPath GetClip(int index);
    RectangleF GetTotalBounds();
    void SetPoint(int index, PointF point);
    void SetTransform(int index, Matrix matrix);
    void SetVisible(int index, bool visible);
    bool IsVisible(int index);
    int GetCount();
    GraphicsPath GetCurrentPath();
    GraphicsPath CreatePath(float x, float y);
    RectangleF GetClipBounds();
    RectangleF MeasureBounds(qhs options);
}
