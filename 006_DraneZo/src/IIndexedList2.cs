/// <summary>
/// Generic indexed list that adds a read-only integer indexer, exposed under the CLR name Item.
/// </summary>
internal interface IIndexedList2<T> : IIndexedList<T>, System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable {
    [System.Runtime.CompilerServices.IndexerName("Item")]
    T this[int index] {
        get;
    }

}
