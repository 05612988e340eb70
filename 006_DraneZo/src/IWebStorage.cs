/*
 * String key/value store with a long count, key lookup by long index, get, set, remove and clear.
 * Each member carries a DomName string.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[DomName("Storage")]
[ApiVersion(ApiVersionKind.Level3)]
internal interface IWebStorage
{
    [DomName("length")]
    long Length
    {
        get;
    }

    [DomName("key")]
    string Key(long p0);

    [DomName("getItem")]
    string GetItem(string p0);

    [DomName("setItem")]
    void SetItem(string p0, string p1);

    [DomName("removeItem")]
    void RemoveItem(string p0);

    [DomName("clear")]
    void Clear();
}
