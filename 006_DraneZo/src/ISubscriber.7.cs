/// <summary>
/// Subscribes, unsubscribes and notifies odv subscribers, one subscriber per call.
/// </summary>
internal interface ISubscriber
{
    void Subscribe(odv subscriber);
    void Unsubscribe(odv subscriber);
    void Notify(odv subscriber);
}
