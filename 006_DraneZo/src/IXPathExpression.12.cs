/// <summary>
/// Exposes the XPathExpression DOM evaluate call, which takes a config, a context node and a result
/// object.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[DomName("XPathExpression")]
[ComVisible(CompatibilityLevel.Full)]
internal interface IXPathExpression {
    [DomName("evaluate")]
    IXPathResult Evaluate(Config config, EvaluationNode contextNode, object result);
}
