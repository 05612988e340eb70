/*
 * COM-visible XPath evaluator using the DOM XPath names createExpression, createNSResolver and
 * evaluate.
 */
using System.Linq;
using System.Web;
[System.Runtime.InteropServices.ComVisible(true)]
[ptc]
[pmt(kar.All)]
internal interface IXPathEvaluator
{
    [odl("createExpression")]
    IXPathExpression CreateExpression(string p0, XPathNSResolver p1);
    [odl("createNSResolver")]
    XPathNSResolver CreateNSResolver(ChildNode p0);
    /// <summary>
    /// Takes the expression text, a context node, a resolver, an xcd and an object.
    /// </summary>
    [odl("evaluate")]
    IXPathResult Evaluate(string p0, ChildNode p1, XPathNSResolver p2, xcd p3, object p4);
}
