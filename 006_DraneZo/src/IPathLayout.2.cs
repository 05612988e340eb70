/*
 * Describes a path built from indexed parts: per-index segment, subpath, width and enabled flag;
 * whole-path geometry, bounds, clip bounds, endpoints and transform; setters for origin and extent
 * with optional aspect-ratio keeping; and conversions between positions, indices and distances.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal interface IPathLayout
{
    PointF GetOrigin();
    float[] GetWidths();
    PathSegment GetSegmentAt(int index);
    GraphicsPath GetPathAt(int index);
    RectangleF GetBounds();
    RectangleF GetClipBounds();
    GraphicsPath GetPath();
    PointF GetStartPoint();
    PointF GetEndPoint();
    void SetOrigin(PointF origin);
    void SetExtent(float width, float height, bool keepRatio);
    bool IsEnabledAt(int index);
    TransformMatrix GetTransform();
    float GetWidthAt(int index);
    GraphicsPath GetPathRange(int start, int end);
    int GetIndexOf(int position);
    int GetCount();
    int GetDistance(int from, int to);
}
