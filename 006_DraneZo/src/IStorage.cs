/*
 * Script-exposed storage tagged Storage, whose length, key, getItem, setItem, removeItem and clear
 * work on string keys and values.
 */
using System.Runtime.InteropServices;
[ComVisible(true)]
[Scriptable]
[Tag("Storage")]
[Scope(ElementKind.All)]
internal interface IStorage
{
/// <summary>
/// Script-visible length, read-only, as a long.
/// </summary>
[Tag("length")]
long Length7 {
get;
}
[Tag("key")]
string Key(long index);
[Tag("getItem")]
string GetItem(string key);
[Tag("setItem")]
void SetItem(string key, string value);
[Tag("removeItem")]
void RemoveItem(string key);
[Tag("clear")]
void Clear();
}
