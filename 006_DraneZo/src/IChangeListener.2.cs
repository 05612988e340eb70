/// <summary>
/// Contract for subscribing and unsubscribing ICallbackHandler instances.
/// </summary>
interface IChangeListener
{
    void Subscribe(ICallbackHandler handler);
    void Unsubscribe(ICallbackHandler handler);
}
