/// <summary>
/// Records an event together with its sender and arguments.
/// </summary>
internal interface IEventRecorder
{
    void RecordEvent(object sender, EventArgsBase e);
}
