/// <summary>
/// Receives a notification carrying the sender and a gwz argument.
/// </summary>
internal interface IEventSink2
{
    void Notify(object sender, gwz args);
}
