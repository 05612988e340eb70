/// <summary>
/// Passes a single instance to ValueCollection&lt;T&gt; and adds no members of its own.
/// </summary>
internal sealed class ValueWrapper<T> : ValueCollection<T>
{
    public ValueWrapper(T Instance) : base(Instance) { }
}
