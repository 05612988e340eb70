/// <summary>
/// Tries to match a qpa slot into a result, and binds a value to a slot, returning a binder.
/// </summary>
internal interface ISlotBinder
{
    bool TryMatch(qpa slot, tzk<object> result);
    ISlotBinder Bind(qpa slot, object value);
}
