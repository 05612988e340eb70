/// <summary>
/// Path builder with a starting point, segment appending, and Finish returning a path result.
/// </summary>
internal interface IPathBuilder3
{
    void MoveTo(double x, double y);
    void AddSegment(IPathSegment segment);
    IPathResult Finish();
}
