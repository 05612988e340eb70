using System.Runtime.InteropServices;

[ComVisible(true)]
[Element]
[BindingName("XPathNSResolver")]
[ComPolicy(CompatibilityMode.Scriptable)]
internal interface IXPathNamespaceResolver
{
    /// <summary>
    /// Script sees lookupNamespaceURI while C# callers use LookupNamespaceUri.
    /// </summary>
    [BindingName("lookupNamespaceURI")]
    string LookupNamespaceUri(string prefix);
}
