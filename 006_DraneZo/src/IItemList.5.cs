/// <summary>
/// Indexed list of graphics nodes with a long-indexed NodeAt indexer, an int count, int-based
/// removal, an index array, first-item access, adding and clearing.
/// </summary>
internal interface IItemList
{
    int GetCount();
    [System.Runtime.CompilerServices.IndexerName("NodeAt")]
    IGraphicsNode this[long p0] { get; }
    int[] GetIndices();
    IGraphicsNode GetFirst();
    void Add(IGraphicsNode p0);
    void RemoveAt(int p0);
    void Clear();
}
