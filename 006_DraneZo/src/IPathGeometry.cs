using System.Drawing;
using System.Drawing.Drawing2D;
/// <summary>
/// Read access to a path's start, end and center points, bounds and clip bounds, outline, weights,
/// marker, and per-index segments, paths and smoothness; the center can be set and the whole moved,
/// relatively or not.
/// </summary>
internal interface IPathGeometry
{
PointF GetStartPoint();
float[] GetWeights();
PlacementInfo GetSegment(int index);
GraphicsPath GetPath(int index);
RectangleF GetBounds();
RectangleF GetClipBounds();
GraphicsPath GetOutline();
PointF GetEndPoint();
PointF GetCenter();
void SetCenter(PointF center);
void Move(float dx, float dy, bool relative);
bool IsSmooth(int index);
GlyphLayout GetMarker();
float GetWeight(int index);
GraphicsPath GetSubpath(int start, int end);
int GetIndexAt(int position);
int GetCount();
int CountBetween(int start, int end);
}
