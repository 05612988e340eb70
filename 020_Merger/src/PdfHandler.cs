/*
 * Loads a document from a stream, deletes the pages the options list, trims it and returns it
 * saved in the same format.
 */
using System.IO;
using System.Linq;
#pragma warning disable 1591

// Summary:
// Represents Pdf document.
internal sealed class PdfHandler : DocumentBase, FormatHandler
{
    public PdfHandler()
    {
    }

    public Stream WriteStream(Stream stream, ClonedSource options)
    {
        PdfDocumentLoader loadOptions = new PdfDocumentLoader(options.GetFormat(), options.GetName());

        using (DraneZo.Document document = new PdfMergeSource(stream, loadOptions).document)
        {
            // GetItems names pages to remove, not to keep; saving runs inside the using block,
            // before the document is disposed.
            document.Pages.Delete(options.GetItems().ToArray());

            DocumentBase.TrimPages(document);

            return this.SaveToStream(document, options.GetFormat());
        }
    }
}
#pragma warning restore 1591
