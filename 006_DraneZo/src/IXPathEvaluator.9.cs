/*
 * Exposes XPath evaluation to scripts under the names given by ApiName.
 */
using System.Runtime.InteropServices;

/// <summary>
/// ComVisible(true) makes the interface visible to COM, and each ApiName maps a method to its
/// script name.
/// </summary>
[ComVisible(true)]
[Definition]
[ComponentVersion(AttributeTarget.Script)]
internal interface IXPathEvaluator
{
    [ApiName("createExpression")]
    IXPathExpression CreateExpression(string expression, IPrefixResolver resolver);

    [ApiName("createNSResolver")]
    IPrefixResolver CreateNamespaceResolver(DocumentNode node);

    /// <summary>
    /// Takes an expression, a context node, a resolver, a result kind and an existing result
    /// object.
    /// </summary>
    [ApiName("evaluate")]
    IXPathResult Evaluate(string expression, DocumentNode contextNode, IPrefixResolver resolver, ResultKind kind, object result);
}
