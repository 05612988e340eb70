/*
 * Script-visible expression contract whose Evaluate takes a context node, an mgu type and a result
 * object.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ScriptType]
[XmlInterop("XPathExpression")]
[InteropLevel(InteropLevelKind.Full)]
internal interface XPathExpression
{
	[XmlInterop("evaluate")]
	rhl Evaluate(lvq contextNode, mgu type, object result);
}
