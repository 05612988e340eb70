/// <summary>
/// Builds XPath expressions from text, element properties and a resolver, and obtains resolvers
/// from evaluation contexts.
/// </summary>
internal interface IQueryBuilder2
{
	IXPathExpression Build(string expression, ElementProperties properties, IXPathNamespaceResolver resolver);

	IXPathNamespaceResolver Resolve(EvaluationContext2 context);
}
