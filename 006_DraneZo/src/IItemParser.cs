/// <summary>
/// Parses a ParseInput into a metrics provider.
/// </summary>
internal interface IItemParser
{
    IMetricsProvider Parse(ParseInput input);
}
