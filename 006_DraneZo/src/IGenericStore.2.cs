internal interface IGenericStore : IFactoryBase, IValueReader2
{
    /// <summary>
    /// Create&lt;T&gt; returns object, so callers must cast the result to T themselves.
    /// </summary>
    object Create<T>();

    bool HasItems();

    int Size();
}
