/*
 * Keeps the Document passed to the constructor and returns that same reference unchanged.
 */
using DraneZo;

internal sealed class PdfDocumentProvider : AlignmentBase
{
    private readonly Document document;

    internal PdfDocumentProvider(Document document)
    {
        this.document = document;
    }

    public Document GetDocument() => this.document;
}
