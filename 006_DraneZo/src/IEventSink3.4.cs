/// <summary>
/// Receives event and completion notifications, each with a metadata sink.
/// </summary>
internal interface IEventSink3
{
    void OnEvent(IMetadataSink sink);

    void OnCompleted(IMetadataSink sink);
}
