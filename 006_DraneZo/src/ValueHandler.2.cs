/// <summary>
/// Base handler restricted to value types, taking a value alone, with one tag, or with an array of
/// tags.
/// </summary>
internal abstract class ValueHandler<T> : ITextProvider where T : struct {
    public abstract void Handle(T value);

    public abstract void Handle(T value, System.Collections.Generic.KeyValuePair<string, object> tag);

    public abstract void Handle(T value, System.Collections.Generic.KeyValuePair<string, object>[] tags);
}
