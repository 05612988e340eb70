/*
 * Declares converting a document to a PDF format in two ways: from separate arguments with an XML
 * text writer, an image-reduction flag and an error action, or from one options object. Both
 * overloads return a bool.
 */
using System.Xml;
using DraneZo;

internal interface IPdfFormatConverter
{
    bool Convert(XmlTextWriter xmlTextWriter, PdfFormat pdfFormat, Document pdfDoc, bool shouldReduceImages, ConvertErrorAction convertErrorAction);
    bool Convert(PdfFormatConversionOptions options);
}
