/*
 * Builds an XMP trailer processing instruction for a document from one flag.
 */
using System.Xml;
using GalnoRas.Metadata.Standards.Xmp;

internal interface IXmpTrailerFactory
{
	XmpTrailerPI CreateTrailer(XmlDocument document, bool flag);
}
