/// <summary>
/// COM-visible resolver mapping a namespace prefix to its URI string.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DomObject]
[DomName("XPathNSResolver")]
[Reveal(RevealOrder.Exposed)]
internal interface XPathNSResolver
{
    [DomName("lookupNamespaceURI")]
    string LookupNamespaceURI(string prefix);
}
