/// <summary>
/// Exposes integer flags and a long timestamp.
/// </summary>
internal interface IMetricSource
{
    int GetFlags();
    long GetTimestamp();
}
