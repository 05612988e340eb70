/// <summary>
/// Holds an enumerable, indexed collection of IXmpMetadata items with a count, a copy to an array,
/// Add, an Insert that takes no index, and removal by index.
/// </summary>
internal interface IIndexedSequence : System.Collections.Generic.IEnumerable<IXmpMetadata>, System.Collections.IEnumerable
{
    int GetCount();

    [System.Runtime.CompilerServices.IndexerName("Item")]
    IXmpMetadata this[int index] { get; }

    IXmpMetadata[] ToArray();
    void Add(IXmpMetadata item);
    void Insert(IXmpMetadata item);
    void RemoveAt(int index);
}
