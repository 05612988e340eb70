/// <summary>
/// Node filter that also reports a long timestamp.
/// </summary>
internal interface ITimedSource : NodeFilter
{
    long GetTimestamp();
}
