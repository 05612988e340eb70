/*
 * Converts an XmlNode to jst; converters can be cloned and merged with another converter.
 */
using System.Xml;

internal interface IXmlNodeConverter
{
	IXmlNodeConverter Clone();

	IXmlNodeConverter Merge(IXmlNodeConverter other);

	jst Convert(XmlNode node);
}
