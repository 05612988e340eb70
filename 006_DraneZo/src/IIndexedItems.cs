/// <summary>
/// Enumerable collection of IPdfDocumentContext items that is itself an IPdfDocumentContext and
/// adds lookup by string key.
/// </summary>
internal interface IIndexedItems : IChildCollection, System.Collections.Generic.IEnumerable<global::IPdfDocumentContext>, System.Collections.IEnumerable, global::IXmlSettings, global::IPdfDocumentContext, global::INodeWrapper
{
    /// <summary>
    /// IndexerName makes the compiled indexer property ItemByName instead of Item, which reflection
    /// and other .NET languages see; C# callers still use brackets.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("ItemByName")]
    global::IPdfDocumentContext this[string p0] { get; }
}
