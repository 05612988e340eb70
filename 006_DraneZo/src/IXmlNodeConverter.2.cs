/*
 * Parses an XmlNode into a qh. The converter can be cloned or merged with another converter.
 */
using System.Xml;

internal interface IXmlNodeConverter
{
	IXmlNodeConverter Clone();

	IXmlNodeConverter Merge(IXmlNodeConverter other);

	qh ParseNode(XmlNode node);
}
