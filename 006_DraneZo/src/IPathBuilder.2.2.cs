/// <summary>
/// Builds a path from a start point and added segments, and reports its gvl bounds.
/// </summary>
internal interface IPathBuilder
{
    void MoveTo(double x, double y);
    void AddSegment(iwk segment);
    gvl GetBounds();
}
