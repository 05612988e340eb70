/*
 * Script-bound XPath service whose three methods bind to createExpression, createNSResolver and
 * evaluate.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComVisibleWrapper]
[Attribute2(IAttributeValue2.All)]
internal interface IXPathService
{
    [BindingName("createExpression")]
    IXPathExpression CreateExpression(string expression, IXPathNsResolver resolver);

    [BindingName("createNSResolver")]
    IXPathNsResolver CreateNSResolver(INodeOptions node);

    /// <summary>
    /// Besides expression, context node and resolver, evaluate takes an sr result type and an
    /// untyped result object.
    /// </summary>
    [BindingName("evaluate")]
    IXPathResult Evaluate(string expression, INodeOptions contextNode, IXPathNsResolver resolver, sr type, object result);
}
