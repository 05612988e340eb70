/*
 * Script-facing XPath expression, exposed as XPathExpression, whose evaluate takes a context node,
 * a namespace resolver and an object result argument.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exclude]
[SerialName("XPathExpression")]
[Provider(ProviderKind.Shared)]
internal interface IXPathEvaluator {
    [SerialName("evaluate")]
    IXPathResult Evaluate(DomNodeBase contextNode, NamespaceResolver resolver, object result);
}
