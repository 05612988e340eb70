/// <summary>
/// Enumerable of IErrorInfo items with a count, an indexer named Error, and lookup by name.
/// </summary>
internal interface IQonCollection : System.Collections.Generic.IEnumerable<IErrorInfo>, System.Collections.IEnumerable {
    int GetCount();
    [System.Runtime.CompilerServices.IndexerName("Error")]
    IErrorInfo this[int index] {
        get;
    }
    IErrorInfo Find(string name);
}
