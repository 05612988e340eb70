/// <summary>
/// Adds injection and configuration contracts to int-keyed lookup, membership, insertion, removal
/// and current-item access.
/// </summary>
internal interface IDataBuffer : IInjectable, IConfigurable2
{
    object GetItem<T>();
    object GetEntry<TKey, TValue>();
    int IndexOf(int node);
    bool Contains(int node);
    bool Remove(int node);
    void Insert(int node);
    object Current();
}
