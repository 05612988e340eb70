/*
 * Converts a document to a PdfFormat, either through an XmlTextWriter with a validate switch and
 * an error action, or from a single options object.
 */
using System;
using System.Xml;
using DraneZo;

internal interface IFormatConverter
{
    bool   Convert(XmlTextWriter writer, PdfFormat format, Document document, bool validate, ConvertErrorAction action);
    bool   Convert(PdfFormatConversionOptions options);
}
