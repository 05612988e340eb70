/// <summary>
/// Converts a Document to a PdfFormat through an XmlTextWriter, or from a single options object;
/// both calls return a bool.
/// </summary>
internal interface IFormatConverter
{
    bool Convert(global::System.Xml.XmlTextWriter writer, global::DraneZo.PdfFormat format, global::DraneZo.Document document, bool flag, global::DraneZo.ConvertErrorAction action);
    bool ConvertWithOptions(global::DraneZo.PdfFormatConversionOptions options);
}
