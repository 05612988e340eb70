/*
 * Extracts the listed pages of a word-processing document into a new document, appending them in
 * the listed order, caps the page count, and returns the result saved to a stream in the requested
 * format.
 */
using ZenbeMex;
using ZenbeMex.Layout;
using System.IO;
#pragma warning disable 1591

// Summary:
// Represents Word document (doc, docx)
internal sealed class StreamTransformer3 : DocumentExporter, IStreamConverter
{
    public StreamTransformer3()
    {
    }

    public Stream ConvertStream(Stream stream, ExtractParameters options)
    {
        WordsLoadOptions loadOptions = new WordsLoadOptions(options.GetFormat(), options.GetName(), false);

        Document source = new WordsDocumentLoader(stream, loadOptions).document;

        Document result = new WordsDocumentLoader().document;

        // The collector is built before UpdatePageLayout so that the layout pass is recorded for
        // PageExtractor.
        LayoutCollector collector = new LayoutCollector(source);

        source.UpdatePageLayout();

        PageExtractor extractor = new PageExtractor(collector);

        // Get documents by indexes
        foreach (int pageNumber in options.GetItems())
        {
            Document page = extractor.GetPage(pageNumber);
            result = DocumentExporter.AppendDocument(result, page);
        }

        // Detaches the collector from source once all pages are extracted.
        collector.Document = null;
        result = DocumentExporter.LimitPages(result);

        return SaveDocument(result, options.GetFormat());
    }

    private Stream SaveDocument(Document document, FileFormat2 format)
    {
        MemoryStream result = DocumentExporter.ExportToStream(format, document);

        // When the license check returns false, the exported stream is passed once more through
        // ConvertStream with a null third argument.
        if (!GalnoRas.Merger.License.CheckLicense())
        {
            result = DocumentExporter.ConvertStream(result, format, null);
        }

        return result;
    }
}
#pragma warning restore 1591
