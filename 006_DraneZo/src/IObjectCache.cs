/// <summary>
/// Object cache that creates lists and dictionaries, looks up, checks and removes entries by name
/// or index, and exposes a sync root.
/// </summary>
internal interface IObjectCache : IBaseCollection, IValueProvider2
{
    object CreateList<T>();
    object CreateDictionary<TKey, TValue>();
    int IndexOf(string name);
    void RemoveAt(int index);
    bool Contains(string name);
    object GetSyncRoot();
}
