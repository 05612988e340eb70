/// <summary>
/// Converts a document to a PdfFormat, either by writing XML to an XmlTextWriter or from an options
/// object, and returns a bool.
/// </summary>
internal interface IPdfFormatConverter
{
    bool Convert(System.Xml.XmlTextWriter writer, DraneZo.PdfFormat format, DraneZo.Document document, bool flag, DraneZo.ConvertErrorAction errorAction);

    bool Convert(DraneZo.PdfFormatConversionOptions options);
}
