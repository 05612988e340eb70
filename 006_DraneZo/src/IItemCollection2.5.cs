/// <summary>
/// Indexable, enumerable list of IXmpProperty. It reports a count, exports to an array, adds,
/// removes by item and removes by position.
/// </summary>
internal interface IItemCollection2 : System.Collections.Generic.IEnumerable<IXmpProperty>, System.Collections.IEnumerable {
  int GetCount();
  [System.Runtime.CompilerServices.IndexerName("Item")]
  global::IXmpProperty this[int index] { get; }
  IXmpProperty[] ToArray();
  void Add(IXmpProperty property);
  void Remove(IXmpProperty property);
  void RemoveAt(int index);
}
