/// <summary>
/// Adds and removes EventHandlerEntry handlers through a matching pair of calls.
/// </summary>
internal interface IEventSubscriber
{
    void AddHandler(EventHandlerEntry handler);
    void RemoveHandler(EventHandlerEntry handler);
}
