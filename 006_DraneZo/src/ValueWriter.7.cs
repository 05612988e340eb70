/// <summary>
/// Abstract ColorModelBase subclass over a value type T, with three Write overloads: the value
/// alone, the value with one entry, or the value with an array of entries.
/// </summary>
internal abstract class ValueWriter<T> : ColorModelBase where T : struct
{
    public abstract void Write(T value);
    public abstract void Write(T value, System.Collections.Generic.KeyValuePair<string, object> entry);
    public abstract void Write(T value, System.Collections.Generic.KeyValuePair<string, object>[] entries);
}
