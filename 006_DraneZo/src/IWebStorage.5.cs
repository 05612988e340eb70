/*
 * Script-bound Storage contract following the web storage API. It is a key-value store of strings
 * with a long length, key lookup by index, and get, set, remove and clear operations.
 */
using System.Runtime.InteropServices;

using DraneZo;

[ComVisible(true)]
[LegacyAttribute]
[BindingAttribute("Storage")]
[ComponentFlags(SpecLevel.Level3)]
internal interface IWebStorage
{
    [BindingAttribute("length")]
    long Length { get; }

    [BindingAttribute("key")]
    string GetKey(long index);

    [BindingAttribute("getItem")]
    string GetItem(string key);

    [BindingAttribute("setItem")]
    void SetItem(string key, string value);

    [BindingAttribute("removeItem")]
    void RemoveItem(string key);

    [BindingAttribute("clear")]
    void Clear();
}
