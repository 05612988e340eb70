/*
 * Adapts an IXPathNSResolver to IXmlNamespaceResolver by forwarding LookupNamespace, and calls
 * ReadOnlyGuard.bbdi() when there is no resolver or no URI for the prefix.
 */
using System.Xml;

internal sealed partial class NamespaceResolver : IXmlNamespaceResolver
{
	private readonly IXPathNSResolver resolver;

	public NamespaceResolver(IXPathNSResolver resolver)
	{
		this.resolver = resolver;
	}

	public string LookupNamespace(string prefix)
	{
		if (resolver == null)
		{
			ReadOnlyGuard.bbdi();
		}
		string text = resolver.LookupNamespaceURI(prefix);
		if (text == null)
		{
			ReadOnlyGuard.bbdi();
		}
		return text;
	}
}
