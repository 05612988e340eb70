/*
 * Adds script-visible getComputedStyle to a document host, with an optional string that in CSSOM
 * names a pseudo-element.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[WebIdl]
[xch]
[InterfaceVersion(VersionKind.Version3)]
internal interface IComputedStyleHost : IDocumentHost
{
	[JsName("getComputedStyle")]
	ICSSStyleDeclaration GetComputedStyle(NodeRef p0);

	[JsName("getComputedStyle")]
	ICSSStyleDeclaration GetComputedStyle(NodeRef p0, string p1);
}
