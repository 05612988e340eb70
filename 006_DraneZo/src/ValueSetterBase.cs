/// <summary>
/// Abstract setter for a struct value. It can set the value alone, with one key/object entry, or
/// with an array of such entries.
/// </summary>
internal abstract class ValueSetterBase<TValue> : InfoBase where TValue : struct
{
    public abstract void SetValue(TValue value);
    public abstract void SetValue(TValue value, System.Collections.Generic.KeyValuePair<string, object> entry);
    public abstract void SetValues(TValue value, System.Collections.Generic.KeyValuePair<string, object>[] entries);
}
