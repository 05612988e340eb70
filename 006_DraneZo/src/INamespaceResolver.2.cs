/*
 * COM-visible resolver exposed to script as XPathNSResolver; it maps a prefix to a namespace URI
 * through lookupNamespaceURI.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomInterface]
[DomName("XPathNSResolver")]
[Exposure(ExposureLevel.All)]
internal interface INamespaceResolver {
    [DomName("lookupNamespaceURI")]
    string LookupNamespaceUri(string prefix);
}
