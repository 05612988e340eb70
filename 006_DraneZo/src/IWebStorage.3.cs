/// <summary> Storage interface. </summary>
[ComInterfaceKind(VersionLevel.Post)]
[DomInterface, JsName("Storage"), System.Runtime.InteropServices.ComVisible(true)]
internal interface IWebStorage
{
/// <summary>
/// This follows the Web Storage shape: length counts the stored keys, and key(index) returns the
/// key name at that position.
/// </summary>
[JsName("length")]
long Length { get; }
[JsName("key")]
string Key(long index);
[JsName("getItem")]
string GetItem(string key);
/// <summary>
/// setItem stores string data under a key, removeItem deletes one entry and clear deletes every
/// entry.
/// </summary>
[JsName("setItem")]
void SetItem(string key, string data);
[JsName("removeItem")]
void RemoveItem(string key);
[JsName("clear")]
void Clear();
} // END interface
