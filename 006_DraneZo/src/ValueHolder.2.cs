/// <summary>
/// Abstract holder that gets and sets a reference-typed value.
/// </summary>
internal abstract class ValueHolder<T> where T : class
{
    public abstract T GetValue();

    public abstract void SetValue(T value);
}
