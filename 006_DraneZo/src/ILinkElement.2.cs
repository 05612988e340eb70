/*
 * Script-exposed element whose read-only Href is bound to the JavaScript name href.
 */
using System.Runtime.InteropServices;
using System.Security.Permissions;

[ComVisible(true)]
[WebIdl]
[xch]
[InterfaceVersion((VersionKind)3)]
interface ILinkElement
{
	[JsName("href")]
	rgd Href { get; }
}
