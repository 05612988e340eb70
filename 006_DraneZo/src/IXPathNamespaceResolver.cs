/*
 * Script-visible XPathNSResolver DOM contract with one method, lookupNamespaceURI, mapping a
 * prefix to a namespace URI.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
[ComVisibleAttribute(true)]
[ScriptableAttribute]
[DomNameAttribute("XPathNSResolver")]
[PriorityAttribute(PriorityLevel.High)]
internal interface IXPathNamespaceResolver
{
[DomNameAttribute("lookupNamespaceURI")]
string LookupNamespaceUri(string prefix);
}
