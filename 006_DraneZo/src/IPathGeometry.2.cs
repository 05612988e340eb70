/// <summary>
/// Path geometry contract covering the point at a location, the distance to a target as absolute or
/// not, a read-write position, offset setting, a metric lookup, width and height, and a read-write
/// closed flag. GetStartCap and CreateFill, which builds a fill from a matrix combiner and a clip
/// path, both carry the RequiresMarker attribute.
/// </summary>
internal interface IPathGeometry {
    System.Drawing.PointF GetPointAt(laa location);
    double GetDistance(fwb target, bool absolute);
    void SetOffset(double x, double y);
    System.Drawing.PointF GetPosition();
    void SetPosition(System.Drawing.PointF position);
    IMetricLookup GetMetrics();
    [RequiresMarker(true)]
    LinePen GetStartCap();
    [RequiresMarker(true)]
    FillPaint CreateFill(IMatrixCombiner matrix, ClipPath clip);
    double GetWidth();
    double GetHeight();
    bool IsClosed();
    void SetClosed(bool closed);
}
