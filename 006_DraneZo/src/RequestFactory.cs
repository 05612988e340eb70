/// <summary>
/// Wraps an expression, document and resolver in an XPathFilter, and wraps a node in a
/// StoreWrapper2 that serves as a namespace resolver.
/// </summary>
internal sealed class RequestFactory : BuilderBase, IConverterFactory
{
	public EvaluatorResult CreateConverter(string expression, DomDocument document, INamespaceResolver resolver )
	{
		return (new XPathFilter (expression, document, resolver));
	}

	public INamespaceResolver GetConverter(Node4 node )
	{
		return (new StoreWrapper2 (node));
	}

}
