/// <summary>
/// Supplies one default IMetricValue on request; it takes no inputs.
/// </summary>
internal interface IDefaultSource
{
    IMetricValue GetDefault();
}
