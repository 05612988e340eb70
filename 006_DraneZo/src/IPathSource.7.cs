/*
 * Access to a path made of indexed segments and subpaths: last, current and start points, dash
 * pattern, bounds and outer bounds, outline and style. Width and closed state are given per index,
 * subpath and point counts are available, and a GraphicsPath can be extracted by segment or by
 * range. MoveTo and LineTo extend the path.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal interface IPathSource
{
    PointF GetLastPoint();

    float[] GetDashPattern();

    bot GetSegment(int index);

    GraphicsPath GetSegmentPath(int startIndex);

    RectangleF GetBounds();

    RectangleF GetOuterBounds();

    GraphicsPath GetOutline();

    PointF GetCurrentPoint();

    PointF GetStartPoint();

    void MoveTo(PointF pointF);

    void LineTo(float x, float y, bool offset);

    bool IsClosed(int index);

    udb GetStyle();

    float GetWidthAt(int index);

    GraphicsPath GetSubPath(int start, int end);

    int GetPointCount(int p0);

    int GetSubPathCount();

    int GetFlag(int p0, int p1);
}
