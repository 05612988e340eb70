/// <summary>
/// Enumerable list of IXmpEntry items with a Count method, an int indexer, copying to an array,
/// add, remove by item and remove by index.
/// </summary>
internal interface IRuleCollection : System.Collections.Generic.IEnumerable<IXmpEntry>, System.Collections.IEnumerable
{
    int Count();

    /// <summary>
    /// IndexerName fixes the metadata name of the indexer as Item, the name other .NET languages
    /// see it under.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    IXmpEntry this[int index] { get; }

    IXmpEntry[] ToArray();

    void Add(IXmpEntry entry);

    void Remove(IXmpEntry entry);

    void RemoveAt(int index);
}
