/// <summary>
/// Builds a document operation from OperationOptions, passing arguments to the base, then feeding
/// adae's result into adaf.
/// </summary>
internal sealed class PdfDocumentOperation : DocumentOperation<OperationOptions>
{
    public PdfDocumentOperation(DraneZo.Document document, OperationOptions options, bool flag)
        : base(document, options, flag)
    {
        // Runs only after the base constructor has finished.
        adaf(adae());
    }
}
