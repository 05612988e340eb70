/// <summary>
/// String provider base for struct values that writes a value alone, with one string-keyed
/// property, or with an array of such properties.
/// </summary>
internal abstract class ValueWriter3<T0> : StringProviderBase where T0 : struct {
    public abstract void Write(T0 value);
    public abstract void Write(T0 value, System.Collections.Generic.KeyValuePair<string, object> property);
    public abstract void Write(T0 value, System.Collections.Generic.KeyValuePair<string, object>[] properties);
}
