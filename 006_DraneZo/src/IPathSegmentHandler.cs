/// <summary>
/// Segment collection that can be translated by an offset or adjusted by a render hint.
/// </summary>
internal interface IPathSegmentHandler
{
    void Translate(double dx, double dy);
    void ApplyHint(IRenderHint hint);

    SegmentCollection GetSegments();
}
