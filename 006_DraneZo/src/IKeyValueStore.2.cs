/// <summary>
/// String key-value store that also finds keys by a long position.
/// </summary>
internal interface IKeyValueStore
{
    long GetCount();
    string GetKey(long index);
    string GetValue(string key);
    void SetValue(string key, string value);
    void Remove(string key);
    void Clear();
}
