/// <summary>
/// Registers a handler that takes a djq.djs for an event given by its name.
/// </summary>
internal interface ISubscriber
{
    void Subscribe(string eventName, System.Action<djq.djs> handler);
}
