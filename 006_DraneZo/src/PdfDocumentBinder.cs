/// <summary>
/// Builds the base binder from the document, options and flag, then passes aqlh()'s result to aqli.
/// </summary>
internal sealed class PdfDocumentBinder : DocumentBinderBase<DocumentOptions>
{
    public PdfDocumentBinder(DraneZo.Document document, DocumentOptions options, bool flag) : base(document, options, flag) {
        aqli(aqlh());
    }
}
