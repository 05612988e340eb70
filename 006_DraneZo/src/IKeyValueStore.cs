/// <summary>
/// String key-value store with lookup, store, remove and clear operations, a version number and
/// indexed names.
/// </summary>
internal interface IKeyValueStore
{
    long GetVersion();

    string GetNameAt(long index);

    string Lookup(string key);

    void Store(string key, string value);

    void Remove(string key);

    void Clear();
}
