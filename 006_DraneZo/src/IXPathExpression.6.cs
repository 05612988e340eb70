/// <summary>
/// COM-visible, script-exposed XPathExpression whose evaluate method takes a context node, a
/// namespace resolver and a result object, returning an IXPathResult.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[BindingName("XPathExpression")]
[Attribute2(IAttributeValue2.All)]
internal interface IXPathExpression
{
	[BindingName("evaluate")]
	IXPathResult Evaluate(INodeOptions contextNode, INamespaceResolver resolver, object result);
}
