/// <summary>
/// Flow-node list with a long-indexed NodeAt indexer, a settable current node, removal by int
/// index, and clearing.
/// </summary>
internal interface IIndexedList3
{
    int GetCount();
    [System.Runtime.CompilerServices.IndexerName("NodeAt")]
    IFlowNode this[long index] { get; }
    int[] GetIndices();
    IFlowNode GetCurrent();
    void SetCurrent(IFlowNode block);
    void RemoveAt(int index);
    void Clear();
}
