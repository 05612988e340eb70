/// <summary>
/// Counted collection of named item lists, read by index or by name, with a read-only switch.
/// </summary>
internal interface IItemCollection3 {
  void SetReadOnly(bool readOnly);
  int GetCount();
  [System.Runtime.CompilerServices.IndexerName("Item")]
  INamedItemList this[int index] {
    get;
  }
  INamedItemList GetByName(string name);
}
