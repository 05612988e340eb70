/// <summary>
/// Mutable list of IActivatable items, read through a long index and changed by adding, removing at
/// an int position or clearing.
/// </summary>
internal interface IActivatableList
{
  int GetCount();

  [System.Runtime.CompilerServices.IndexerName("Item")]
  IActivatable this[long p0] { get; }

  int[] GetIndices();

  IActivatable GetFirst();

  void Add(IActivatable p0);

  void RemoveAt(int p0);

  void Clear();
}
