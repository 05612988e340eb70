/// <summary>
/// Converts a document to a PDF format, either from separate arguments or from one options object,
/// and returns a success flag.
/// </summary>
internal interface IPdfConverter
{
    bool Convert(System.Xml.XmlTextWriter writer, DraneZo.PdfFormat format, DraneZo.Document document, bool flag, DraneZo.ConvertErrorAction action);

    bool Convert(DraneZo.PdfFormatConversionOptions options);
}
