/*
 * Converts to a PDF format, either from writer and document arguments or from a single options
 * object.
 */
using DraneZo;

internal interface IPdfConverter
{
    bool Convert(System.Xml.XmlTextWriter writer, PdfFormat format, Document document, bool validate, ConvertErrorAction errorAction);

    bool Convert(PdfFormatConversionOptions options);
}
