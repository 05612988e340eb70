/// <summary>
/// Evaluates against a context node for a requested XPathResultType, taking an extra result object
/// and returning an IXPathResult.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Legacy]
[Binding("XPathExpression")]
[ComponentFlags(SpecLevel.Level3)]
internal interface IXPathExpression
{
	[Binding("evaluate")]
	IXPathResult Evaluate(IDocumentNode4 contextNode, XPathResultType type, object result);
}
