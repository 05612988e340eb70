using System.Runtime.InteropServices;

[ComVisible(true)]
[Element]
[BindingName("XPathExpression")]
[ComPolicy(CompatibilityMode.Scriptable)]
internal interface IXPathExpression
{
    [BindingName("evaluate")]
    IXPathResult evaluate(EvaluationContext2 contextNode, XPathResultType type, object result);
}
