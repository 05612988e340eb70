/// <summary>
/// Generic immutable value holder.
/// </summary>
internal class ValueHolder12<T>
{
    private T value;

    /// <summary>
    /// Stores the value once; there is no setter, so it never changes.
    /// </summary>
    public ValueHolder12(T key)
    {
        value = key;
    }

    internal T GetValue() => value;
}
