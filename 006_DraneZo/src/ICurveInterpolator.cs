/// <summary>
/// Curve contract with settable start and an end point, segments, a closed flag, point
/// interpolation and building into a CurveBuilder.
/// </summary>
internal interface ICurveInterpolator
{
    bool IsClosed();

    CurvePoint GetStart();

    void SetStart(CurvePoint start);

    SegmentList GetSegments();

    IResourceProvider2 GetPath();

    CurvePoint GetEnd();

    CurvePoint Interpolate(CurvePoint point);

    void Build(CurveBuilder builder, SegmentList segments, CurvePoint[] points);
}
