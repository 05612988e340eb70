/// <summary>
/// A PDF dictionary node enumerable as string-keyed IPdfObject pairs. Its lookups, ContainsKey and
/// emptiness checks take no arguments, so their target comes from the implementing object itself.
/// </summary>
internal interface INamedNodeMap : IDictionaryNode, IPdfObject, INodeInfo, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IPdfObject>>, System.Collections.IEnumerable {
    INamedValue GetNamedItems();
    IPdfObject GetNamedItem();
    IToggleable3 GetKeys2();
    IToggleable3 GetValues3();
    bool ContainsKey();
    bool IsEmpty2();
    IImageData GetOwnerNode();
}
