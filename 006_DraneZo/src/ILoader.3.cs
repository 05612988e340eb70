/// <summary>
/// Loads XPath expressions for an HtmlDocument with a resolver, and creates resolvers from
/// ElementRef2 nodes.
/// </summary>
internal interface ILoader
{
	IXPathExpression Load(string expression, HtmlDocument document, IXPathNSResolver resolver);

	IXPathNSResolver CreateResolver(ElementRef2 node);
}
