/*
 * DOM-exposed XPathNSResolver that maps a prefix to its namespace URI through lookupNamespaceURI.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[DomName("XPathNSResolver")]
[ApiVersion((ApiVersionKind)3)]
internal interface IXPathNamespaceResolver
{
	[DomName("lookupNamespaceURI")]
	string LookupNamespaceUri(string prefix);
}
