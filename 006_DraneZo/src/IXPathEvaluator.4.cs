/*
 * XPath entry points exposed to scripts: compile an expression, build a namespace resolver from a
 * node, or evaluate against a context node. Evaluate also takes a result type and a result object.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[ComType(ExposureLevel.All)]
internal interface IXPathEvaluator
{
    [DomName("createExpression")]
    IXPathExpression CreateExpression(string expression, ahj resolver);
    [DomName("createNSResolver")]
    ahj CreateNSResolver(ChildNode node);
    [DomName("evaluate")]
    IXPathResult Evaluate(string expression, ChildNode contextNode, ahj resolver, qon type, object result);
}
