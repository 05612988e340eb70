/*
 * Converts documents to a PdfFormat, either from explicit arguments or from one options object.
 */
using System;
using System.Xml;
using DraneZo;
internal interface IFormatConverter
{
    bool Convert(XmlTextWriter writer, PdfFormat format, Document document, bool strict, ConvertErrorAction errorAction);
    bool Convert(PdfFormatConversionOptions options);
}
