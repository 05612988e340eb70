/// <summary>
/// Builds a shape from points and segments and reports its change source.
/// </summary>
internal interface IShapeBuilder
{
    void AddPoint(double x, double y);

    void AddSegment(ShapeSegment segment);

    ChangeSource GetSource();
}
