/// <summary>
/// A path with its painting state: segments, brush, pen, fill rule, clip path, bounds, shadow,
/// gradient and stroke, plus the current point. ArcTo and Close extend the path.
/// </summary>
internal interface IPathSurface
{
    qoq<IValueStore> GetSegments();
    eyz GetBrush();
    lhr GetPen();
    zsw GetFillRule();
    mko GetClipPath();
    ace GetBounds();
    dpc GetShadow();
    qvf GetGradient();
    oay GetStroke();
    System.Drawing.PointF GetCurrentPoint();
    void ArcTo(float x, float y, bool clockwise);
    void Close();
}
