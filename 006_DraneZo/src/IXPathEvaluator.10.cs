/// <summary>
/// Exposes createExpression, createNSResolver and evaluate to scripts under their CssName names.
/// Evaluate takes an expression string, a context node, a resolver, a result type and an object.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Dom]
[JsAccess(JsExposureKind.Public)]
internal interface IXPathEvaluator
{
	[CssName("createExpression")]
	IXPathExpression CreateExpression(string A_0, IXPathNSResolver A_1);

	[CssName("createNSResolver")]
	IXPathNSResolver CreateNSResolver(DomNode A_0);

	[CssName("evaluate")]
	IXPathResult Evaluate(string A_0, DomNode A_1, IXPathNSResolver A_2, XPathResultType A_3, object A_4);
}
