/*
 * Exposes to script, as XPathExpression, an evaluate call that takes a context node, a result type
 * and an existing result object.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[ScriptName("XPathExpression")]
[Flags2(DispatchKind.Inspectable)]
internal interface IXPathExpression
{
    [ScriptName("evaluate")]
    IXPathResult Evaluate(Node2 contextNode, mpd type, object result);
}
