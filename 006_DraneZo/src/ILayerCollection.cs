/// <summary>
/// Mutable IMutableNode collection with a count, long-indexed access, a first item, indices,
/// RemoveAt and Clear.
/// </summary>
internal interface ILayerCollection
{
  int GetCount();

  IMutableNode this[long index] { get; }

  int[] GetIndices();

  IMutableNode GetFirst();

  void Add(IMutableNode node);

  void RemoveAt(int index);

  void Clear();
}
