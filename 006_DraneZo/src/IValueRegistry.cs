/// <summary>
/// Object getter paired with a setter that takes an IValueReceiver.
/// </summary>
internal interface IValueRegistry
{
    object GetValue();
    void SetValue(IValueReceiver receiver);
}
