/// <summary>
/// Receives one event object at a time through a single Handle method.
/// </summary>
internal interface IEventSink
{
    void Handle(xjc e);
}
