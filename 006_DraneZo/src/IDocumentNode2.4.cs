/// <summary>
/// Node contract combining named-map, mutable-dictionary and PDF node interfaces, and enumerable as
/// string-keyed IPdfNode pairs. It adds first and last child getters typed as IDocumentNode2, next
/// and previous sibling getters typed as IMutableDictionary, and getters for metadata, a value,
/// resources and document info.
/// </summary>
internal interface IDocumentNode2 : IDomNamedMap, IMutableDictionary, IPdfNode, IDocumentNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IPdfNode>>, System.Collections.IEnumerable
{
    ITextSource GetMetadata();

    IDomNamedMap GetNamedMap();

    IDocumentNode2 GetFirstChild();

    IDocumentNode2 GetLastChild();

    IPdfNode GetValue();

    IMutableDictionary GetNextSibling();

    IMutableDictionary GetPreviousSibling();

    INodeList GetResources3();

    IVectorMetrics GetDocumentInfo();
}
