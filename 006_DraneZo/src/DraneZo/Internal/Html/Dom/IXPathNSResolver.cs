/*
 * Declares the DOM XPathNSResolver interface; lookupNamespaceURI takes a prefix and returns a
 * namespace URI string.
 */
using System.Runtime.InteropServices;

namespace DraneZo.Internal.Html.Dom
{
	[ComVisible(true)]
	[WebIdl]
	[JsName("XPathNSResolver")]
	[InterfaceVersion(VersionKind.V3)]
	internal interface IXPathNSResolver
	{
		[JsName("lookupNamespaceURI")]
		string LookupNamespaceURI(string prefix);
	}
}
