/// <summary>
/// Comparison delegate over two longs with a message, plus event-sink and name-provider contracts.
/// </summary>
internal delegate bool ComparisonHandler(long value0, long value1, string msg);
internal interface IEventSink2
{
    void OnEvent(ItemVisitor flags);
}
internal interface INameProvider3
{
    string GetName();
}
