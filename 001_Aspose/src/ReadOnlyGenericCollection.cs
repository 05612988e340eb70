/// <summary>
/// Base for collections exposed read-only through ICollection&lt;T0&gt;. Add, Clear and Remove
/// always throw NotSupportedException, and IsReadOnly is always true. Subclasses supply Count,
/// Contains, CopyTo and the enumerator. The non-generic GetEnumerator forwards to the generic one,
/// so enumeration behaves the same through either interface.
/// </summary>
internal abstract class ReadOnlyGenericCollection<T0> : global::System.Collections.Generic.ICollection<T0>, global::System.Collections.Generic.IEnumerable<T0>, global::System.Collections.IEnumerable
{
    protected ReadOnlyGenericCollection()
    {
    }

    global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator()
    {
        return this.GetEnumerator();
    }

    public abstract int Count { get; }

    public bool IsReadOnly
    {
        get
        {
            return true;
        }
    }

    public void Add(T0 item)
    {
        throw new global::System.NotSupportedException();
    }

    public void Clear()
    {
        throw new global::System.NotSupportedException();
    }

    public abstract bool Contains(T0 value);

    public abstract void CopyTo(T0[] array, int arrayIndex);

    public abstract global::System.Collections.Generic.IEnumerator<T0> GetEnumerator();

    public bool Remove(T0 item)
    {
        throw new global::System.NotSupportedException();
    }
}
