/// <summary>
/// String key-value store with long-indexed access, lookup, set, remove, clear and size.
/// </summary>
internal interface IKeyValueStore
{
    long GetSize();
    string GetAt(long index);
    string Lookup(string key);
    void Set(string key, string value);
    void Remove(string key);
    void Clear();
}
