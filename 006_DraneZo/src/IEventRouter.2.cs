/// <summary>
/// Routes six event types to an IEventSink, and the overload is picked by the event's static type.
/// </summary>
internal interface IEventRouter
{
    void Handle(uvh evt, IEventSink sink);
    void Handle(gpn evt, IEventSink sink);
    void Handle(vjg evt, IEventSink sink);
    void Handle(krd evt, IEventSink sink);
    void Handle(ful evt, IEventSink sink);
    void Handle(flr evt, IEventSink sink);
}
