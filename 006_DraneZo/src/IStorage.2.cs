/*
 * Script-exposed Storage surface whose DomName attributes map members to length, key, getItem,
 * setItem, removeItem and clear. It stores string values under string keys, with a long count and
 * a long index.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[DomName("Storage")]
[ComType(ExposureLevel.Full)]
interface IStorage
{
    [DomName("length")]
    long Length { get; }

    [DomName("key")]
    string Key(long index);

    [DomName("getItem")]
    string GetItem(string key);

    [DomName("setItem")]
    void SetItem(string key, string value);

    [DomName("removeItem")]
    void RemoveItem(string key);

    [DomName("clear")]
    void Clear();
}
