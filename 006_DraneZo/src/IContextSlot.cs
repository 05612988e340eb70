/// <summary>
/// Returns a stored object and accepts an IObjectConsumer through SetKey.
/// </summary>
internal interface IContextSlot
{
    object GetValue();

    void SetKey(IObjectConsumer arg0);
}
