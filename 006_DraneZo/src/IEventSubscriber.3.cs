/// <summary>
/// Adds an IValueWriter to this source as a subscriber, or removes it.
/// </summary>
internal interface IEventSubscriber
{
    void Subscribe(IValueWriter writer);
    void Unsubscribe(IValueWriter writer);
}
