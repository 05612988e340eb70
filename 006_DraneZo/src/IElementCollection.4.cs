/// <summary>
/// Enumerable of INamedSource with a length, an int indexer compiled under the name Item, and a
/// by-name lookup.
/// </summary>
internal interface IElementCollection : global::System.Collections.Generic.IEnumerable<INamedSource>, global::System.Collections.IEnumerable
{
    int GetLength();

    [global::System.Runtime.CompilerServices.IndexerName("Item")]
    INamedSource this[int p0] { get; }

    INamedSource GetByName(string p0);
}
