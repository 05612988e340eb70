/*
 * Pairs a Document with ElementOptions by passing both unchanged to DocumentWrapperBase.
 */
using DraneZo;

internal sealed class DocumentBoundWrapper : DocumentWrapperBase<ElementOptions>
{
    public DocumentBoundWrapper(Document pdfDocument, ElementOptions options) : base(pdfDocument, options)
    {

    }
}
