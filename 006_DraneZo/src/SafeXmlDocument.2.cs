/*
 * XmlDocument whose XmlResolver is cleared, so external references are not resolved.
 */
using System.Xml;

internal sealed class SafeXmlDocument : XmlDocument
{
	public SafeXmlDocument()
	{
		base.XmlResolver = null;
	}
}
