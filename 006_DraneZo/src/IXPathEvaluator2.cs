/*
 * Script binding for a compiled XPath expression, evaluated against a context node with a result
 * type and a result object.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomBinding]
[CssName("XPathExpression")]
[Binding((DomVersion)3)]
internal interface IXPathEvaluator2
{
    [CssName("evaluate")]
    IXPathResult Evaluate(DomNode contextNode, spu type, object result);
}
