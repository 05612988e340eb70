/// <summary>
/// Converts a document to a PDF format, either through an XML writer with a flag and error action
/// or from a single options object. Both forms report their outcome as a bool.
/// </summary>
internal interface IConversionHandler
{
    bool Convert(System.Xml.XmlTextWriter p0, DraneZo.PdfFormat p1, DraneZo.Document p2, bool p3, DraneZo.ConvertErrorAction p4);
    bool Convert(DraneZo.PdfFormatConversionOptions p0);
}
