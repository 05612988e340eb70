/// <summary>
/// Adds a property enumerator, a text node and keys to an element node.
/// </summary>
internal interface IPropertyNode : IElementNode2, IDocumentNode, IDataSource
{
    hny GetPropertyEnumerator();
    ITextNode GetTextNode();
    IElementList GetKeys();
}
