/// <summary>
/// String key-value store with a long length, names by long index, and set, remove and clear.
/// </summary>
internal interface IPropertyStore
{
    long GetLength();

    string GetName(long arg0);

    string GetValue(string arg0);

    void SetValue(string arg0, string arg1);

    void Remove(string arg0);

    void Clear();
}
