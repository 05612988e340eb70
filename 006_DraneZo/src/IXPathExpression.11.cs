/*
 * Script-visible XPath expression whose evaluate method runs it against a context node, taking a
 * resolver and a result argument.
 */
using System.Runtime.InteropServices;

[System.Runtime.InteropServices.ComVisible(true)]
[lda]
[odl("XPathExpression")]
[pmt(kar.All)]
internal interface IXPathExpression
{
    [odl("evaluate")]
    IXPathResult Evaluate(ChildNode contextNode, xcd resolver, object result);
}
