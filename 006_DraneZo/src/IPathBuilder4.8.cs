/// <summary>
/// Path contract that adds nzr paths and finds a segment from a start index. It reports the start,
/// end and current points, whether the path is closed or empty, and whether a current point exists.
/// Bounds, control points and segments are returned as kzg.
/// </summary>
internal interface IPathBuilder4 : IVisualNode, vo
{
    int FindSegment(int start, arn segment);
    void AddPath(nzr path);
    ttb GetStartPoint();
    bool IsClosed();
    ttb GetEndPoint();
    bool IsEmpty();
    ttb GetCurrentPoint();
    bool HasCurrentPoint();
    kzg GetBounds();
    kzg GetControlPoints();
    kzg GetSegments();
}
