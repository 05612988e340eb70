/// <summary>
/// Read-only view of a PDF format conversion, giving the document, the target format, encryption
/// and optimization flags, the options and helper objects.
/// </summary>
internal interface IDocumentConverter
{
    DraneZo.PdfFormat GetFormat();
    DraneZo.Document GetDocument();
    bool GetIsEncrypted();
    bool GetIsOptimized();
    IGrid2 GetSecurity();
    DraneZo.PdfFormatConversionOptions GetOptions();
    aafp GetLogger();
    IPatchable GetProgress();
    IFlagSet GetFlags();
    lcd GetReader();
    gvh GetContext();
}
