/// <summary>
/// Node filter that also reports a long timestamp.
/// </summary>
internal interface ITimedValue : INodeFilter
{
long GetTimestamp();
}
