/*
 * Maps a namespace prefix to its URI string, tagged lookupNamespaceURI through ElementName.
 */
using System.Runtime.InteropServices;
using System.Xml.XPath;
[ComVisible(true)]
[ElementMarker]
[ElementName("XPathNSResolver")]
[ExtensionKind(ElementKind.Interface)]
internal interface INamespaceResolver
{
  [ElementName("lookupNamespaceURI")]
  string LookupNamespaceURI(string prefix);
}
