/*
 * COM-visible interface whose one method, script-named evaluate, takes a context XPathNode, a
 * ResultKind and a result object and returns an IXPathResult.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

    [System.Runtime.InteropServices.ComVisible(true)]
    [AccessHint]
    [ScriptName("XPathExpression")]
    [ComInterfaceTypeAttribute(ComponentPriority.InterfaceIsIInspectable)]
       internal interface XPathExpression
    {
         [ScriptName("evaluate")]
        IXPathResult Evaluate(XPathNode contextNode , ResultKind type , object result);
    }
