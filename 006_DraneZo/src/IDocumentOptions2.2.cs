/// <summary>
/// Queries for a document's format, whether it is open or read-only, its layout source and
/// conversion options, plus getters for further related parts.
/// </summary>
internal interface IDocumentOptions2
{
    DraneZo.PdfFormat GetFormat();
    DraneZo.Document GetDocument();
    bool IsOpen();
    bool IsReadOnly();
    IDocumentLayout GetSource();
    DraneZo.PdfFormatConversionOptions GetConversionOptions();
    tiu GetPermissions();
    IPrinter GetSecurity();
    IFlagSet GetSignature();
    oel GetMetadata();
    xll GetAttachments();
}
