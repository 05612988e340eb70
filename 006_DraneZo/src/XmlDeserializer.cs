/*
 * Abstract base requiring subclasses to read from an XmlNode, given an IXmlContext.
 */
using System.Xml;

internal abstract class XmlDeserializer
{
	public abstract void ReadXml(IXmlContext context, XmlNode node);
}
