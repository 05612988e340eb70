/// <summary>
/// Creates XPath expressions against a Document4 and prefix resolvers from document nodes.
/// </summary>
internal interface IExpressionFactory
{
    IXPathExpression CreateExpression(string expression, Document4 document, IPrefixResolver resolver);
    IPrefixResolver CreateResolver(DocumentNode node);
}
