/*
 * Builds an XMP header processing instruction for a document from two flags.
 */
using System.Xml;
using GalnoRas.Metadata.Standards.Xmp;

internal interface IXmpHeaderFactory
{
	XmpHeaderPI CreateHeader(XmlDocument document, bool first, bool second);
}
