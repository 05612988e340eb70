/// <summary>
/// Collects points given as coordinates or as an IPoint, then Finish returns the built path data.
/// </summary>
internal interface ILineSink
{
    void Append(double x, double y);
    void Append(IPoint point);
    IPathData Finish();
}
