/*
 * Exposes word-processing document info for a loaded document, passing false to the base along
 * with the format and length.
 */
using ZenbeMex;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;

internal sealed class WordDocumentInfoAdapter : WordProcessingDocumentInfo
{
    internal WordDocumentInfoAdapter(Document document, FileType format, long length)
        : base(document, false, format, length)
    {
    }
}
