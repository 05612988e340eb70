/// <summary>
/// String pool with a size, lookup by long index, interning, keyed add and remove, and clear.
/// </summary>
internal interface IStringPool
{
    long GetSize();
    string GetString(long p0);
    string Intern(string p0);
    void Add(string p0, string p1);
    void Remove(string p0);
    void Clear();
}
