/// <summary>
/// Indexed collection of margin providers with a count, the first item, positional access and
/// removal that returns an IMarginProvider, plus an index list for a position.
/// </summary>
internal interface IIndexedCollection
{
    [System.Runtime.CompilerServices.IndexerName("Item")]
    IMarginProvider this[int index] { get; }
    int GetCount();
    IMarginProvider GetFirst();
    IMarginProvider GetAt(int index);
    IMarginProvider RemoveAt(int index);
    System.Collections.Generic.IList<int> GetIndices(int index);
}
