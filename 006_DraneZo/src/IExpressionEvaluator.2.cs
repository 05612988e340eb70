/// <summary>
/// Script-visible mixin that binds the DOM XPath names createExpression, createNSResolver and
/// evaluate to C# methods.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[ElementType(ElementKind.Mixin)]
internal interface IExpressionEvaluator
{
    [BindingName("createExpression")]
    IXPathExpression CreateExpression(string expr, IXPathNamespaceResolver resolver);
    [BindingName("createNSResolver")]
    IXPathNamespaceResolver CreateNsResolver(NodeRef nodeResolver);
    /// <summary>
    /// evaluate takes an expression, a context node, a namespace resolver, a requested
    /// XPathResultType and a result argument typed only as object.
    /// </summary>
    [BindingName("evaluate")]
    XPathResult Evaluate(string expr, NodeRef contextNode, IXPathNamespaceResolver resolver, XPathResultType type, object result);
}
