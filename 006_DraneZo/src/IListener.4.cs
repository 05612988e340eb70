/// <summary>
/// Pairs Attach and Detach on an EventSource.
/// </summary>
internal interface IListener
{
    void Attach(EventSource source);

    void Detach(EventSource source);
}
