/// <summary>
/// Declares a list of record readers that can be walked with next, previous, head and tail through
/// linked list nodes, and that can be cloned, sorted and searched, plus a key-value record with an
/// index.
/// </summary>
internal interface IRecordList : ITitled2, IChainMerger, System.Collections.Generic.IEnumerable<IRecordReader2>, System.Collections.IEnumerable {
    IRecordReader2 Next();
    IRecordReader2 Previous();
    System.Collections.Generic.LinkedListNode<IRecordReader2> NodeAt();
    IRecordReader2 Head();
    System.Collections.Generic.LinkedListNode<IRecordReader2> HeadNode();
    IRecordReader2 Tail();
    void Clear();
    IRecordReader2 Find();
    IRecordList Clone();
    void Sort();
    System.Collections.Generic.LinkedListNode<IRecordReader2> FindNode(IRecordReader2 record);
}
/// <summary>
/// MappedPair has the same public fields as PairState: Key, Value and Index.
/// </summary>
internal sealed class MappedPair {
    public object Key;
    public object Value;
    public int Index;
}
