/*
 * Saves either to an XmlTextWriter with explicit settings or from a single options object, and
 * returns a bool in both cases.
 */
using System.Xml;

using DraneZo;

internal interface IPdfConverter
{
    bool Save(XmlTextWriter writer, PdfFormat format, Document document, bool flag, ConvertErrorAction action);
    bool Save(PdfFormatConversionOptions options);
}
