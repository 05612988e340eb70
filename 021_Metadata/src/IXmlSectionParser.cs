/*
 * Parses an XmlDocument into a single XmpMetadataBlock.
 */
using System.Xml;

internal interface IXmlSectionParser
{
	XmpMetadataBlock ParseSection(XmlDocument document);
}
