/// <summary>
/// Builds an EvaluatorResult from an expression, a document and a namespace resolver, and returns a
/// resolver for a node.
/// </summary>
internal interface IConverterFactory
{
    EvaluatorResult CreateConverter(string expression, DomDocument document, INamespaceResolver resolver);

    INamespaceResolver GetConverter(Node4 node);
}
