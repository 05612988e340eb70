/// <summary>
/// Converts to a PDF format either through an XML writer, format, document and error action, or
/// from one options object.
/// </summary>
internal interface IPdfConverter
{
    bool ConvertTo(System.Xml.XmlTextWriter xtw, DraneZo.PdfFormat PdfFormat, DraneZo.Document TempDocument, bool convertToTagged, DraneZo.ConvertErrorAction ConvertErrors);
    bool ConvertTo(DraneZo.PdfFormatConversionOptions options);
}
