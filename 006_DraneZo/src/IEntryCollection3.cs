/// <summary>
/// Enumerable named collection of string-keyed document nodes, adding current, next and previous
/// accessors and an IMeasurable2 items view.
/// </summary>
internal interface IEntryCollection3 : INamedNodeCollection, IDocumentNode, INodeBase, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDocumentNode>>, System.Collections.IEnumerable {
    INamedItem GetCurrent();
    IDocumentNode4 GetNext();
    IDocumentNode4 GetPrevious();
    IMeasurable2 GetItems();
}
