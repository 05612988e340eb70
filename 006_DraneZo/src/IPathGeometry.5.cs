/// <summary>
/// Path geometry queries: start point, weights, segments and graphics paths by index, bounds and
/// clip bounds, outline, center, and a settable origin. It also offers scaling with an aspect
/// option, integer flag tests, metrics, widths by index, subpaths between two indices, index
/// lookups, segment count, and a point index from a segment and offset.
/// </summary>
internal interface IPathGeometry {
    System.Drawing.PointF GetStartPoint();
    float[] GetWeights();
    PathSegment GetSegment(int index);
    System.Drawing.Drawing2D.GraphicsPath GetPath(int index);
    System.Drawing.RectangleF GetBounds();
    System.Drawing.RectangleF GetClipBounds();
    System.Drawing.Drawing2D.GraphicsPath GetOutline();
    System.Drawing.PointF GetCenter();
    System.Drawing.PointF GetOrigin();
    void SetOrigin(System.Drawing.PointF origin);
    void SetScale(float scaleX, float scaleY, bool keepAspect);
    bool HasFlag(int flag);
    PathMetrics GetMetrics();
    float GetWidthAt(int index);
    System.Drawing.Drawing2D.GraphicsPath GetSubpath(int start, int end);
    int GetIndexOf(int value);
    int GetSegmentCount();
    int GetPointIndex(int segment, int offset);
}
