/*
 * Exposes a System.Drawing path with its start, last and current points, dash pattern, bounds and
 * clip bounds, plus index-based access to points, subpaths, closure, values, ranges and counts;
 * AddPoint extends it and can close the figure.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal interface IPathSource
{
    PointF GetStartPoint();
    float[] GetDashPattern();
    qst GetPointAt(int index);
    GraphicsPath GetSubpath(int index);
    RectangleF GetBounds();
    RectangleF GetClipBounds();
    GraphicsPath GetPath();
    PointF GetLastPoint();
    PointF GetCurrentPoint();
    void SetCurrentPoint(PointF point);
    void AddPoint(float x, float y, bool closeFigure);
    bool IsClosedAt(int index);
    ifb GetIterator();
    float GetValueAt(int index);
    GraphicsPath GetRange(int start, int end);
    int GetIndexOf(int index);
    int GetCount();
    int CountBetween(int start, int end);
}
