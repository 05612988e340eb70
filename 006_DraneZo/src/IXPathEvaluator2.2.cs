/// <summary>
/// A COM-visible XPath evaluator with camelCase script names. It creates an expression from a
/// string and an INamespaceResolver, builds a resolver from a DOM node, and evaluates directly.
/// Evaluate takes a jly result type, the same type IXPathResult.ResultType returns.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[yov]
[Provider(ProviderKind.Interface)]
internal interface IXPathEvaluator2 {
    [SerialName("createExpression")]
    IXPathEvaluator CreateExpression(string expression, INamespaceResolver resolver);
    [SerialName("createNSResolver")]
    INamespaceResolver CreateNamespaceResolver(DomNodeBase node);
    [SerialName("evaluate")]
    IXPathResult Evaluate(string expression, DomNodeBase contextNode, INamespaceResolver resolver, jly type, object result);
}
