/// <summary>
/// Indexed collection of data cursors whose indexer takes a long though GetCount returns an int,
/// with a current cursor, capacity and Clear.
/// </summary>
internal interface IIndexedCollection3
{
    int GetCount();

    [System.Runtime.CompilerServices.IndexerName("Item")]
    IDataCursor this[long index]
    {
        get;
    }

    int[] GetIndices();

    IDataCursor GetCurrent();

    void SetCurrent(IDataCursor cursor);

    void SetCapacity(int capacity);

    void Clear();
}
