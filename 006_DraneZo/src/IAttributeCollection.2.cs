/// <summary>
/// Named node collection, enumerable as string-to-IDocumentNode pairs, that also carries an
/// IStreamPackage value with getter and setter overloads.
/// </summary>
internal interface IAttributeCollection : INamedNodeCollection, IDocumentNode, INodeBase, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDocumentNode>>, System.Collections.IEnumerable {
    IStreamPackage GetAttribute();
    IGraphicsNode GetAttributeList();
    IStreamPackage Value();
    void Value(IStreamPackage value);
}
