/// <summary>
/// Subscribes, unsubscribes and notifies one rjo item per call.
/// </summary>
internal interface IListener
{
    void Subscribe(rjo item);

    void Unsubscribe(rjo item);

    void Notify(rjo item);
}
