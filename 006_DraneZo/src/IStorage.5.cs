/*
 * COM-visible string key/value storage whose members are bound to the script names length, key,
 * getItem, setItem, removeItem and clear.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[vgw]
[fxe("Storage")]
[jcd((oad)3)]
internal interface IStorage
{
    [fxe("length")]
    long Length { get; }
    /// <summary>
    /// Key takes a long position, matching the long Length, rather than an int.
    /// </summary>
    [fxe("key")]
    string Key(long p0);
    [fxe("getItem")]
    string GetItem(string p0);
    [fxe("setItem")]
    void SetItem(string p0, string p1);
    [fxe("removeItem")]
    void RemoveItem(string p0);
    [fxe("clear")]
    void Clear();
}
