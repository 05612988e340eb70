/// <summary>
/// Read-only metrics: two ceq points, four sizes, width, height, depth count and spacing.
/// </summary>
internal interface IMetrics
{
    ceq GetFirstPoint();
    ceq GetSecondPoint();
    Size GetFirstSize();
    Size GetSecondSize();
    Size GetThirdSize();
    Size GetFourthSize();
    int GetWidth();
    int GetHeight();
    int GetDepthCount();
    int GetSpacing();
}
