/*
 * Declares a COM-visible XPath expression that evaluates against a context node, a result type and
 * a result object.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[vgw]
[fxe("XPathExpression")]
[jcd((oad)3)]
internal interface IXPathExpression
{
    [fxe("evaluate")]
    IXPathResult Evaluate(ChildNode contextNode, lhz type, object result);
}
