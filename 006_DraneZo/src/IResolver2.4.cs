/// <summary>
/// Compiles an XPath expression with an annotation and a namespace resolver, and binds a namespace
/// resolver to a node.
/// </summary>
internal interface IResolver2
{
    IXPathExpression Resolve(string expression, Annotation3 annotation, IXPathNSResolver resolver);
    IXPathNSResolver Bind(Node2 node);
}
