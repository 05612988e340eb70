/// <summary>
/// Builds XPath evaluators from expression text and namespace resolvers from XML nodes.
/// </summary>
internal interface IExpressionFactory
{
  IXPathEvaluator CreateExpression(string xpath, NodeSource nameResolver, INamespaceResolver iterNSRslvr);

  INamespaceResolver CreateResolver(IXmlNode node);
}
