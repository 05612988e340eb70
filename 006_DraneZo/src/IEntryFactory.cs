/// <summary>
/// Compiles an XPath expression with a NodeContext and a namespace resolver, and looks up a
/// resolver for a ChildNode.
/// </summary>
internal interface IEntryFactory
{
    IXPathExpression Compile(string expression, NodeContext context, IXPathNamespaceResolver resolver);

    IXPathNamespaceResolver Lookup(ChildNode node);
}
