/// <summary>
/// NamedSource base that applies a struct value alone, with one string-object entry, or with an
/// array of entries.
/// </summary>
internal abstract class ValueSetter<T> : NamedSource where T : struct {
    public abstract void Apply(T value);
    public abstract void Apply(T value, System.Collections.Generic.KeyValuePair<string, object> entry);
    public abstract void Apply(T value, System.Collections.Generic.KeyValuePair<string, object>[] entries);
}
