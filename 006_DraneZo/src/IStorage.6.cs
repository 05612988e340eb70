/// <summary>
/// COM-visible store of string values keyed by string, bound to DOM names such as getItem, setItem,
/// removeItem and clear, with a long length.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[InteropMarker]
[DomProperty("Storage")]
[ComVersionAttribute((ComVersion)3)]
internal interface IStorage
{
  [DomProperty("length")]
  long Length {
    get;
  }
  [DomProperty("key")]
  string GetKey(long index);
  [DomProperty("getItem")]
  string GetItem(string key);
  [DomProperty("setItem")]
  void SetItem(string key, string value);
  [DomProperty("removeItem")]
  void RemoveItem(string key);
  [DomProperty("clear")]
  void Clear();
}
