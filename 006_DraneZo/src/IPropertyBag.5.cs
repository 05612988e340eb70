/// <summary>
/// Enumerable string-keyed node collection that also exposes its names, a type name and a default
/// value.
/// </summary>
internal interface IPropertyBag : INamedNodeCollection, IDocumentNode, INodeBase, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDocumentNode>>, System.Collections.IEnumerable
{
    INamedItem GetNames();
    iui GetTypeName();
    IDocumentNode GetDefaultValue();
}
