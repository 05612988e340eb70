/*
 * COM-visible, script-exposed evaluator whose Tag attributes publish its methods to scripts as
 * createExpression, createNSResolver and evaluate; evaluate takes a context node, resolver, type
 * and result object.
 */
using System.Runtime.InteropServices;
[ComVisible(true)]
[BrowserApi]
[Scope(ElementKind.All)]
internal interface IExpressionEvaluator
{
[Tag("createExpression")]
EvaluatorResult CreateExpression(string expression, INamespaceResolver resolver);
[Tag("createNSResolver")]
INamespaceResolver CreateNsResolver(Node4 node);
[Tag("evaluate")]
IXPathResult Evaluate(string expression, Node4 contextNode, INamespaceResolver resolver, ArgumentsInfo type, object result);
}
