/*
 * A COM-visible resolver that looks up the namespace URI bound to a prefix, exposed under its
 * XPath resolver serial names.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exclude]
[SerialName("XPathNSResolver")]
[Provider(ProviderKind.Interface)]
internal interface INamespaceResolver
{
	[SerialName("lookupNamespaceURI")]
	string LookupNamespaceURI(string prefix);
}
