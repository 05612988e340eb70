/*
 * COM-visible resolver that maps a namespace prefix to a namespace URI string.
 */
using System.Runtime.InteropServices;

[osf]
[qua("XPathNSResolver")]
[qgm((lff)3)]
[ComVisible(true)]
internal interface IXPathNSResolver
{
	[qua("lookupNamespaceURI")]
	string LookupNamespaceURI(string prefix);
}
