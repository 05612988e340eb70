/// <summary>
/// Named-object collection, enumerable as string-to-document-object pairs. It knows its key, its
/// value type, its parent and root collections, its attributes and its child properties. GetParent
/// and GetRoot return this same interface, so callers can walk upward through nested collections.
/// </summary>
internal interface IEntryCollection : INamedObjectCollection, IDocumentObject, INodeBase, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDocumentObject>>, System.Collections.IEnumerable {
    ITextBlock GetKey();
    IResourceCatalog GetValueType();
    IEntryCollection GetParent();
    IEntryCollection GetRoot();
    ISerialNode GetAttributes2();
    IPropertyCollection GetChildren();
}
