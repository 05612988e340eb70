/// <summary>
/// Creates an IXPathExpression from expression text and gets a namespace resolver for a ChildNode.
/// </summary>
internal interface IResourceFactory
{
    IXPathExpression Create(string expression, Document3 document, IXPathNamespaceResolver resolver);
    IXPathNamespaceResolver Get(ChildNode node);
}
