/// <summary>
/// COM-visible, obsolete-marked XPath bridge mapped to the DOM names createExpression,
/// createNSResolver and evaluate; it takes expression strings, Config nodes and namespace
/// resolvers.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ObsoleteMarker]
[ComVisible(CompatibilityLevel.Exchange | CompatibilityLevel.Stable)]
interface IXPathBridge
{
    [DomName("createExpression")]
    IXPathExpression CreateExpression(string expression, INamespaceResolver resolver);

    [DomName("createNSResolver")]
    INamespaceResolver CreateResolver(Config node);

    [DomName("evaluate")]
    IXPathResult Evaluate(string expression, Config contextNode, INamespaceResolver resolver, dye type, object result);
}
