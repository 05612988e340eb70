/// <summary>
/// String pool with 64-bit indexed lookup, interning, key-value pairs, removal and reset.
/// </summary>
internal interface IStringPool
{
    long GetLength();

    string GetStringAt(long index);

    string Intern(string value);

    void SetPair(string key, string value);

    void Remove(string key);

    void Reset();
}
