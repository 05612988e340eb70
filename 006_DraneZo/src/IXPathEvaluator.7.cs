/*
 * Declares a COM-visible XPath evaluator tagged with fxe names. It creates an expression object
 * with a namespace resolver, builds a resolver from a node, or evaluates directly against a
 * context node with a result type and a result object argument.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[obp]
[jcd((oad)3)]
internal interface IXPathEvaluator
{
    [fxe("createExpression")]
    IXPathExpression CreateExpression(string expression, IXPathNamespaceResolver resolver);

    [fxe("createNSResolver")]
    IXPathNamespaceResolver CreateNSResolver(ChildNode nodeResolver);

    [fxe("evaluate")]
    IXPathResult Evaluate(string expression, ChildNode contextNode, IXPathNamespaceResolver resolver, lhz type, object result);
}
