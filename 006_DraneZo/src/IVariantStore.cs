/// <summary>
/// String key/value store with removal and clearing, a long number, and name lookup by long index.
/// </summary>
internal interface IVariantStore
{
    long GetNumber();

    string GetNameAt(long index);

    string GetValue(string key);

    void SetValue(string key, string value);

    void Remove(string key);

    void Clear();
}
