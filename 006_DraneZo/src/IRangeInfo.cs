/// <summary>
/// Integer start and end on top of IMetricsProvider2.
/// </summary>
internal interface IRangeInfo : IMetricsProvider2
{
    int GetStart();

    int GetEnd();
}
