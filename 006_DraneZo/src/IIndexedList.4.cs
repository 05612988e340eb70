/// <summary>
/// Indexed list of ISizeProvider with an Item indexer, count, first, GetAt, RemoveAt returning an
/// item, and an int-keyed index list.
/// </summary>
internal interface IIndexedList
{
    [global::System.Runtime.CompilerServices.IndexerName("Item")]
    ISizeProvider this[int p0] { get; }

    int GetCount();
    ISizeProvider GetFirst();
    ISizeProvider GetAt(int p0);
    ISizeProvider RemoveAt(int p0);
    global::System.Collections.Generic.IList<int> GetIndices(int p0);
}
