/*
 * Adds script-visible getOverrideStyle, taking an element and a pseudo-element string, to a style
 * sheet host.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[WebIdl]
[xch]
[InterfaceVersion(VersionKind.Version3)]
internal interface IOverrideStyleSource : IStyleSheetHost
{
	[JsName("getOverrideStyle")]
	ICSSStyleDeclaration GetOverrideStyle(NodeRef elt, string pseudoElt);
}
