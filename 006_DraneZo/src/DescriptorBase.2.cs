/// <summary>
/// A format descriptor that also writes values of a struct type T, either alone, with one
/// string/object property, or with an array of such properties.
/// </summary>
internal abstract class DescriptorBase<T> : FormatDescriptor where T : struct
{
    public abstract void Write(T value);
    public abstract void Write(T value, System.Collections.Generic.KeyValuePair<string, object> property);
    public abstract void Write(T value, System.Collections.Generic.KeyValuePair<string, object>[] properties);
}
