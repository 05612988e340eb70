/*
 * COM-visible DOM XPath evaluator binding createExpression, createNSResolver and evaluate.
 * Evaluate takes an expression, a context node, a namespace resolver, the requested result type
 * and an existing result object.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Restricted]
[ComVersion(ComVersion.Level3)]
internal interface IXPathEvaluator
{
    [DomProperty("createExpression")]
    IXPathExpression CreateExpression(string expression, IXPathNSResolver resolver);

    [DomProperty("createNSResolver")]
    IXPathNSResolver CreateNSResolver(ElementRef2 node);

    [DomProperty("evaluate")]
    IXPathResult Evaluate(string expression, ElementRef2 contextNode, IXPathNSResolver resolver, ResultType type, object result);
}
