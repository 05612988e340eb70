/// <summary>
/// DOM XPath evaluator exposing createExpression, createNSResolver and evaluate under those script
/// names, with evaluate taking an expression, context node, resolver, ouh result type and an object
/// result.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[DomAttribute]
[ElementKindAttribute(ApiLevel.Public)]
internal interface IXPathEvaluator
{
    [SvgElementAttribute("createExpression")]
    aik CreateExpression(string expression, IXPathNSResolver resolver);
    [SvgElementAttribute("createNSResolver")]
    IXPathNSResolver CreateNSResolver(ChildNode nodeResolver);
    [SvgElementAttribute("evaluate")]
    fnv Evaluate(string expression, ChildNode contextNode, IXPathNSResolver resolver, ouh type, object result);
}
