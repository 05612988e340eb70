/// <summary>
/// COM-visible XPath evaluator whose ElementName attributes give the DOM XPathEvaluator method
/// names: creating an expression, creating a namespace resolver from a node, and evaluating against
/// a context node.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[nic]
[ExtensionKind((ElementKind)3)]
internal interface IXPathEvaluator2
{
    [ElementName("createExpression")]
    IXPathEvaluator CreateExpression(string expression, INamespaceResolver resolver);

    [ElementName("createNSResolver")]
    INamespaceResolver CreateNSResolver(lvq node);

    [ElementName("evaluate")]
    IXPathResult Evaluate(string expression, lvq contextNode, INamespaceResolver resolver, mgu type, object result);
}
