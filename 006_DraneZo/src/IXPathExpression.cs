/// <summary>
/// XPath expression bound to scripts as XPathExpression. Its evaluate method takes a context node,
/// a result type and a result object.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[BindingName("XPathExpression")]
[ElementType(ElementKind.All)]
internal interface IXPathExpression
{
    [BindingName("evaluate")]
    XPathResult Evaluate(NodeRef contextNode, XPathResultType type, object result);
}
