/// <summary>
/// Named-object collection, enumerable as string-keyed document objects. It also offers a key, the
/// first and last entries as object groups, and a numeric entry-at accessor that takes no index
/// argument.
/// </summary>
internal interface IIndexedCollection2 : INamedObjectCollection, IDocumentObject, INodeBase, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDocumentObject>>, System.Collections.IEnumerable {
    ITextBlock GetKey();
    IObjectGroup GetFirstEntry();
    IObjectGroup GetLastEntry();
    INumericValue GetEntryAt();
}
