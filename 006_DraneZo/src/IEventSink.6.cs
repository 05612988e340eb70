/// <summary>
/// Callbacks that each receive the IEntry that was added or removed.
/// </summary>
internal interface IEventSink
{
    void OnEntryAdded(IEntry entry);
    void OnEntryRemoved(IEntry entry);
}
