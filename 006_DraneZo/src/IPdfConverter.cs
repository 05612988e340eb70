/// <summary>
/// Converts a document to a PDF format and returns a bool, either from explicit arguments (a log
/// XmlTextWriter, a target format, a document, a strict flag and an error action) or from a single
/// options object.
/// </summary>
internal interface IPdfConverter
{
    bool Convert(System.Xml.XmlTextWriter logWriter, DraneZo.PdfFormat format, DraneZo.Document document, bool isStrict, DraneZo.ConvertErrorAction action);
    bool Convert(DraneZo.PdfFormatConversionOptions options);
}
