/*
 * COM-visible string-to-string storage contract whose members carry the ApiName tags length, key,
 * getItem, setItem, removeItem and clear. Keys can also be looked up by a long index.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomAttribute]
[ApiName("Storage")]
[ComponentVersion(AttributeTarget.All)]
internal interface IWebStorage
{
    [ApiName("length")]
    long Length { get; }

    [ApiName("key")]
    string Key(long index);

    [ApiName("getItem")]
    string GetItem(string key);

    [ApiName("setItem")]
    void SetItem(string key, string value);

    [ApiName("removeItem")]
    void RemoveItem(string key);

    [ApiName("clear")]
    void Clear();
}
