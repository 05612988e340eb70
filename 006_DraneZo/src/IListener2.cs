/// <summary>
/// Receives notifications either as a typed T value or as an untyped object.
/// </summary>
internal interface IListener2<T>
{
    void Notify(T value);
    void NotifyObject(object value);
}
