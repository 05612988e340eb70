/*
 * Reads path geometry for drawing: origin, end point, dash array, bounds and clip bounds, plus
 * segments, paths, point counts, lengths and closed state by index. The offset can be read or set,
 * or changed through Translate, which takes a relative flag.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

interface IGraphicsPathProvider
{

    PointF GetOrigin();

    Single[] GetDashArray();

    PathSegment GetSegment(int index);

    GraphicsPath GetPath(int index);

    RectangleF GetBounds();

    RectangleF GetClipBounds();

    GraphicsPath GetFullPath();

    PointF GetEndPoint();

    PointF GetOffset();

    void SetOffset(PointF offset);

    void Translate(float dx, float dy, bool relative);

    bool IsClosed(int index);

    PathStyle GetStyle();

    float GetSegmentLength(int index);

    GraphicsPath GetSubPath(int start, int end);

    int GetPointCount(int index);

    int GetSegmentCount();

    int Compare(int first, int second);
}
