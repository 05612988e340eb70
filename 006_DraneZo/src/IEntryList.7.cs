/// <summary>
/// Enumerable, index-addressable list of IAnnotationGroup items with a count, an array copy,
/// adding, and removal by item or by index.
/// </summary>
internal interface IEntryList : System.Collections.Generic.IEnumerable<IAnnotationGroup> {
  int GetCount();
  [System.Runtime.CompilerServices.IndexerName("Item")]
  IAnnotationGroup this[int index] {
    get;
  }
  IAnnotationGroup[] ToArray();
  void Add(IAnnotationGroup item);
  void Remove(IAnnotationGroup item);
  void RemoveAt(int index);
}
