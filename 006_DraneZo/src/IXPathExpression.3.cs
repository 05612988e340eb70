/*
 * DOM XPathExpression whose evaluate runs against a context node, a resolver and an untyped result
 * argument.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomInterface]
[DomName("XPathExpression")]
[Exposure(ExposureLevel.All)]
internal interface IXPathExpression {
    [DomName("evaluate")]
    IXPathResult Evaluate(OpcodeEntry contextNode, cyf resolver, object result);
}
