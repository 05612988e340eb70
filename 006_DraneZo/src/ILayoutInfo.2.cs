/// <summary>
/// Layout info: short flags, weight, style index, family name, size, line height and metrics.
/// </summary>
internal interface ILayoutInfo
{
    short GetFlags();
    int GetWeight();
    int GetStyleIndex();
    string GetFamilyName();
    int GetSize();
    int GetLineHeight();
    IIdentifiable GetMetrics();
}
