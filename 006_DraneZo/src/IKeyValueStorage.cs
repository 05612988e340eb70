/*
 * Script binding for Web Storage, with an item count, the key at an index, and getting, setting
 * and removing string items by key or clearing them all.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomBinding]
[CssName("Storage")]
[Binding((DomVersion)3)]
internal interface IKeyValueStorage
{
    [CssName("length")]
    long Length { get; }

    [CssName("key")]
    string GetKey(long index);

    [CssName("getItem")]
    string GetItem(string key);

    [CssName("setItem")]
    void SetItem(string key, string value);

    [CssName("removeItem")]
    void RemoveItem(string key);

    [CssName("clear")]
    void Clear();
}
