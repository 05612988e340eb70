/// <summary>
/// Script-visible resolver that maps a namespace prefix to its namespace URI string.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[DomName("XPathNSResolver")]
[ComVisible(CompatibilityLevel.Level3)]
internal interface INamespaceResolver
{
	[DomName("lookupNamespaceURI")]
	string LookupNamespaceUri(string prefix);
}
