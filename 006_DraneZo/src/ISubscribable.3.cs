/// <summary>
/// Adds or removes an Action handler that takes an object.
/// </summary>
internal interface ISubscribable
{
    void Subscribe(global::System.Action<object> handler);
    void Unsubscribe(global::System.Action<object> handler);
}
