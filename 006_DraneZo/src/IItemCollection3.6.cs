/// <summary>
/// Enumerable collection of IContentPart items with a count, lookup by name, and an int indexer
/// whose property name IndexerName sets to hhgi.
/// </summary>
internal interface IItemCollection3 : System.Collections.Generic.IEnumerable<IContentPart>, System.Collections.IEnumerable
{
    int GetCount();
    [System.Runtime.CompilerServices.IndexerName("hhgi")]
    IContentPart this[int index] { get; }

    IContentPart GetItem(string name);
}
