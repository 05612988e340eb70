/*
 * COM-visible XPath evaluator exposed to script as createExpression, createNSResolver and
 * evaluate. Namespace resolution flows through INamespaceResolver, and evaluate also takes a cyf
 * result type and an existing result object.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomMethod]
[Exposure(ExposureLevel.All)]
internal interface IXPathEvaluator {
    [DomName("createExpression")]
    pnz CreateExpression(string expression, INamespaceResolver resolver);
    /// <summary>
    /// Builds a resolver from an OpcodeEntry node; the other two members accept that resolver.
    /// </summary>
    [DomName("createNSResolver")]
    INamespaceResolver CreateNamespaceResolver(OpcodeEntry node);
    [DomName("evaluate")]
    IXPathResult Evaluate(string expression, OpcodeEntry contextNode, INamespaceResolver resolver, cyf resultType, object result);
}
