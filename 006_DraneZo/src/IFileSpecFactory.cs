/// <summary>
/// Builds XPath evaluators for an expression in a context, and namespace resolvers from nodes.
/// </summary>
internal interface IFileSpecFactory
{
    IXPathEvaluator CreateEvaluator(string expression, ParentNode context, INamespaceResolver resolver);

    INamespaceResolver CreateResolver(DomNodeBase node);
}
