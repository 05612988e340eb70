/*
 * String key-value store with a long item count, key lookup by index, and get, set, remove and
 * clear calls. ElementName tags each member with a camelCase name.
 */
using System.Runtime.InteropServices;
[ComVisible(true)]
[ElementMarker]
[ElementName("Storage")]
[ExtensionKind(ElementKind.Interface)]
internal interface IStorage
{
  [ElementName("length")]
  long Length { get; }

  [ElementName("key")]
  string GetKey(long index);

  [ElementName("getItem")]
  string GetItem(string key);

  [ElementName("setItem")]
  void SetItem(string key, string data);

  [ElementName("removeItem")]
  void RemoveItem(string key);

  [ElementName("clear")]
  void Clear();
}
