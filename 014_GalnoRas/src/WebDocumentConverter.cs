/*
 * Leaves web documents untouched: the input document is returned as is, and the options and
 * cancellation token are not used.
 */
using System.Threading;
using GalnoRas.Conversion.Options.Convert;

internal sealed class WebDocumentConverter : ContentSegment, IDocumentProcessor
{
    public IDocument ConvertWebDocument(IDocument document, ConvertOptions convertOptions, CancellationToken ct = default)
    {
        return document;
    }
}
