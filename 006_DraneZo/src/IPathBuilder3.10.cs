/// <summary>
/// Builds a pkp path from line endpoints and TransformMatrix segments.
/// </summary>
internal interface IPathBuilder3
{
    void LineTo(double x, double y);

    void AddSegment(TransformMatrix segment);

    pkp GetPath();
}
