/// <summary>
/// Subscribes and unsubscribes value setters for change notification.
/// </summary>
internal interface IValueChangeNotifier
{
    void Subscribe(IValueSetter setter);
    void Unsubscribe(IValueSetter setter);
}
