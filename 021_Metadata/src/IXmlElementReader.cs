/*
 * Reads an XmlDocument into a collection of XMP packages.
 */
using System.Xml;

internal interface IXmlElementReader
{
	XmpPackageCollection ReadElement(XmlDocument document);
}
