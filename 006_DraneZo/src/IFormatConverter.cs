/// <summary>
/// Converter to a PDF format, driven either by an XML writer with explicit settings or by one
/// options object, and returning a success flag.
/// </summary>
internal interface IFormatConverter
{
    bool Convert(System.Xml.XmlTextWriter writer, DraneZo.PdfFormat format, DraneZo.Document document, bool strict, DraneZo.ConvertErrorAction errorAction);
    bool Convert(DraneZo.PdfFormatConversionOptions options);
}
