/// <summary>
/// Node filter that also reports a long timestamp.
/// </summary>
internal interface ITimestamped : INodeFilter
{
    long GetTimestamp();
}
