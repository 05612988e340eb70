/// <summary>
/// Mutable list of IXmpField values. It offers a count, a read-only indexer, export to an array,
/// adding, and removal either by value or by position.
/// </summary>
internal interface IItemList2 : System.Collections.Generic.IEnumerable<IXmpField>, System.Collections.IEnumerable {
    int GetCount();
    [System.Runtime.CompilerServices.IndexerName("Item")]
    IXmpField this[int index] {
        get;
    }
    IXmpField[] ToArray();
    void Add(IXmpField field);
    void Remove(IXmpField field);
    void RemoveAt(int index);
}
