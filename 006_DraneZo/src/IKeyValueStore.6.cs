/*
 * String key-value store with a long count. Key(index) returns the key at a position in 0 through
 * GetLength() minus 1.
 */
#pragma warning disable 1591

internal interface IKeyValueStore
{
    long GetLength();

    string Key(long index);

    string GetItem(string key);

    void SetItem(string key, string value);

    void RemoveItem(string key);

    void Clear();
}
