/*
 * Script-visible XPath evaluator whose methods are bound by JsName to createExpression,
 * createNSResolver and evaluate. Evaluate takes an expression string, a context DomNode, a
 * namespace resolver, a kzk and an object.
 */
using System.Runtime.InteropServices;
using System.Security.Permissions;

[ComVisible(true)]
[xch]
[InterfaceVersion((VersionKind)3)]
interface IXPathEvaluator
{
	[JsName("createExpression")]
	RequestState CreateExpression(string p0, IXPathNSResolver p1);

	[JsName("createNSResolver")]
	IXPathNSResolver CreateNSResolver(DomNode p0);

	[JsName("evaluate")]
	gzm Evaluate(string p0, DomNode p1, IXPathNSResolver p2, kzk p3, object p4);
}
