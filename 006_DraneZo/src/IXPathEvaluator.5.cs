/*
 * Script-visible XPath evaluator. It compiles an expression with a namespace resolver, builds a
 * resolver from a node, or evaluates an expression directly.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisible(true), 
    BrowserExposed, 
    Binding(DomVersion.Level3)]
    internal interface IXPathEvaluator
    {
        [CssName("createExpression")]
        IXPathEvaluator2 CreateExpression(string expression, IXPathNamespaceResolver resolver);

        [CssName("createNSResolver")]
        IXPathNamespaceResolver CreateNSResolver(DomNode node);

        /// <summary>
        /// Besides the expression, context node and resolver, this call takes the requested result
        /// kind and an extra untyped result argument.
        /// </summary>
        [CssName("evaluate")]
        IXPathResult Evaluate(string expression, DomNode contextNode, IXPathNamespaceResolver resolver, XPathResultKind type, object result);
    }
