/// <summary>
/// Registers and removes Action&lt;object&gt; callbacks that take one object argument.
/// </summary>
internal interface IEventSubscriber
{
    void Subscribe(System.Action<object> handler);
    void Unsubscribe(System.Action<object> handler);
}
