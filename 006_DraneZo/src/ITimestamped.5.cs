/// <summary>
/// Tracked item that also reports a long timestamp.
/// </summary>
internal interface ITimestamped : ITrackedItem
{
    long GetTimestamp();
}
