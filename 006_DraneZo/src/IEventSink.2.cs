/// <summary>
/// Adds and removes IPropertySetter2 subscribers.
/// </summary>
internal interface IEventSink
{
    void Subscribe(IPropertySetter2 setter);
    void Unsubscribe(IPropertySetter2 setter);
}
