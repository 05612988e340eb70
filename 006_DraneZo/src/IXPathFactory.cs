/// <summary>
/// Builds XPath expressions for a document with a namespace resolver, and makes such a resolver
/// from a node.
/// </summary>
internal interface IXPathFactory
{
    IXPathExpression CreateExpression(string expression, DomDocument document, XPathNSResolver resolver);

    XPathNSResolver CreateNamespaceResolver(ChildNode node);
}
