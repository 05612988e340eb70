/// <summary>
/// Contract to subscribe, unsubscribe and notify a wqx listener.
/// </summary>
internal interface IEventSubscriber2
{
    void Subscribe(wqx listener);
    void Unsubscribe(wqx listener);
    void Notify(wqx listener);
}
