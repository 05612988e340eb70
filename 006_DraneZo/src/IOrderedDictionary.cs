/// <summary>
/// Generic dictionary that also tracks positions: an int indexer, named ItemAt in metadata so it
/// differs from the key indexer's Item, reads and writes whole key-value pairs by position, and
/// InsertAt and RemoveAt edit by index.
/// </summary>
internal interface IOrderedDictionary<T0, T1> : System.Collections.Generic.IDictionary<T0, T1>, System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<T0, T1>>, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<T0, T1>>, System.Collections.IEnumerable
{
    [System.Runtime.CompilerServices.IndexerName("ItemAt")]
    System.Collections.Generic.KeyValuePair<T0, T1> this[int p0] { get; set; }

    void InsertAt(int p0, T0 p1, T1 p2);

    void RemoveAt(int p0);
}
