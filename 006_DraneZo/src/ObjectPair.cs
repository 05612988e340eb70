/// <summary>
/// Immutable holder for two RecordHeader2 values, returned unchanged by GetFirst and GetSecond in
/// constructor order.
/// </summary>
internal sealed class ObjectPair
{
    private readonly RecordHeader2 first;
    private readonly RecordHeader2 second;

    internal ObjectPair(RecordHeader2 first, RecordHeader2 second)
    {
        this.first = first;
        this.second = second;
    }

    internal RecordHeader2 GetFirst()
    {
        return first;
    }

    internal RecordHeader2 GetSecond()
    {
        return second;
    }
}
