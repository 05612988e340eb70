/*
 * COM-visible dispatch interface that exposes createExpression, createNSResolver and evaluate to
 * scripts under those names. Evaluate takes expression text, a context node, a namespace resolver,
 * a gix value and an existing result object.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

[System.Runtime.InteropServices.ComVisible(true)]
[Dispatch]
[ComPolicy(CompatibilityMode.Extended)]
internal interface IXPathEvaluator
{
    [BindingName("createExpression")]
    IXPathExpression CreateExpression(string expression, IXPathNamespaceResolver resolver);

    [BindingName("createNSResolver")]
    IXPathNamespaceResolver CreateNSResolver(EvaluationContext2 nodeResolver);

    [BindingName("evaluate")]
    IXPathResult Evaluate(string expression, EvaluationContext2 contextNode, IXPathNamespaceResolver resolver, gix type, object result);
}
