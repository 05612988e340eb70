/*
 * Two conversion overloads: one takes an XML log writer, a format, a document, a validate-only
 * flag and an error action, and the other takes a single options object.
 */
using System.Xml;

internal interface IDocumentConverter
{
	bool Convert(XmlTextWriter log, DraneZo.PdfFormat format, DraneZo.Document document, bool validateOnly, DraneZo.ConvertErrorAction errorAction);

	bool Convert(DraneZo.PdfFormatConversionOptions options);
}
