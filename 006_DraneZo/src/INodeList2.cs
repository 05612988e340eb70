/// <summary>
/// Combines a name-value map with node, document-context and string-keyed enumeration roles. It
/// adds tree navigation returning INameValueMap, an item collection, an attribute map, and lookups
/// keyed by FontProgramRef, IPageNode and IndexKey.
/// </summary>
internal interface INodeList2 : INameValueMap, INode2, IDocumentContext, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, INode2>>, System.Collections.IEnumerable {
    INameValueMap GetFirstChild();

    INameValueMap GetLastChild();

    INameValueMap GetNextSibling();

    INameValueMap GetPreviousSibling();

    INameValueMap GetParentNode();

    INameValueMap GetChildNodes();

    IItemCollection2 GetItems();

    LookupTable2<string, AttributeValue> GetAttributeMap();

    INamedValue LookupByKey(FontProgramRef key);

    INamedValue LookupByName(IPageNode name);

    INamedValue LookupByIndex(IndexKey index);

    /// <summary>
    /// Try forms exist only for the key and name lookups, not for the index lookup.
    /// </summary>
    bool TryGetByKey(FontProgramRef key, out INamedValue value);

    bool TryGetByName(IPageNode name, out INamedValue value);
}
