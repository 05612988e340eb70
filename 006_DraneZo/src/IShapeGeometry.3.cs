/*
 * Geometry of a shape made of indexed parts, with per-index segments, paths, closed flags, widths
 * and flags, a count, ranged sub-paths, overall bounds and clip bounds, outline, start and end
 * points, dash pattern and fill. Translate and Scale take an offset or two scale factors and
 * return nothing, and Scale's flag selects whether the origin is kept. Points, rectangles and
 * paths use System.Drawing types.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
internal interface IShapeGeometry
{
    PointF GetOrigin();
    float[] GetDashPattern();
    ISegment GetSegment(int index);
    GraphicsPath GetPath(int index);
    RectangleF GetBounds();
    RectangleF GetClipBounds();
    GraphicsPath GetOutline();
    PointF GetStart();
    PointF GetEnd();
    void Translate(PointF offset);
    void Scale(float scaleX, float scaleY, bool keepOrigin);
    bool IsClosed(int index);
    IFill GetFill();
    float GetWidth(int index);
    GraphicsPath GetSubPath(int start, int count);
    int GetFlags(int index);
    int GetCount();
    int GetRange(int start, int count);
}
