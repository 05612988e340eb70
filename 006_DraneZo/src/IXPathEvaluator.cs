/*
 * COM-visible evaluator with one Evaluate call taking a ContentItem, an aahl and an object, and
 * returning an IXPathResult.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[DomName("XPathExpression")]
[ApiVersion(ApiVersionKind.Level3)]
internal interface IXPathEvaluator
{
    [DomName("evaluate")]
    IXPathResult Evaluate(ContentItem p0, aahl p1, object p2);
}
