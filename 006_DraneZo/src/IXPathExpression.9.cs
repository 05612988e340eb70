using System.Runtime.InteropServices;

/// <summary>
/// Represents an XPath expression that must be evaluated; that is, applied against a context node with context node position and size information.
/// </summary>
[ComVisible(true)]
[Dom]
[ApiName("XPathExpression")]
[ComponentVersion(AttributeTarget.Both)]
internal interface IXPathExpression
{
    /// <summary>
    /// Gets a XPathResult for the expression using the specified context.
    /// </summary>
    /// <param name="contextNode">The context node.</param>
    /// <param name="type">The expected value type.</param>
    /// <param name="result">The result value.</param>
    /// <returns>The result of the expression.</returns>
    [ApiName("evaluate")]
    IXPathResult Evaluate(DocumentNode contextNode, ResultKind type, object result);
}
