/// <summary>
/// Counted style list with an Item indexer, lookup by name and an enabled switch.
/// </summary>
internal interface IStyleCollection
{
  void SetEnabled(bool enabled);

  int GetCount();

  [System.Runtime.CompilerServices.IndexerName("Item")]
  StyleInfo this[int index]
  {
    get;
  }

  StyleInfo FindByName(string name);
}
