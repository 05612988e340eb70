/// <summary>
/// String-keyed store that can test whether a key exists and set an object value.
/// </summary>
internal interface IKeyValueStore
{
    bool HasKey(string key);
    void SetValue(string key, object value);
}
