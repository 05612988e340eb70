/*
 * Script-visible resolver that maps a namespace prefix to its namespace URI for XPath evaluation.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[SvgElement("XPathNSResolver")]
[ElementKind(ApiLevel.Level3)]
internal interface IXPathNSResolver
{
    /// <summary>
    /// The lowercase member name matches its exposed script name.
    /// </summary>
    [SvgElement("lookupNamespaceURI")]
    string lookupNamespaceURI(string namespacePrefix);
}
